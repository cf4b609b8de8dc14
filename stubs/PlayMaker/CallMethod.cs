// Stand-in for PlayMaker's stock CallMethod and BoolTest actions (HutongGames.PlayMaker.Actions): call a behaviour's
// public method by name, keeping a bool result in a variable; send one of two events by a bool variable.
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	public class CallMethod : FsmStateAction
	{
		public FsmObject behaviour;
		public FsmString methodName;
		public FsmBool storeResult;

		public override void OnEnter()
		{
			Object target = behaviour.Value;
			object result = target.GetType().GetMethod(methodName.Value, System.Type.EmptyTypes).Invoke(target, null);
			if (result is bool value) storeResult.Value = value;
			Finish();
		}
	}

	public class BoolTest : FsmStateAction
	{
		public FsmBool boolVariable;
		public FsmEvent isTrue;
		public FsmEvent isFalse;

		public override void OnEnter()
		{
			Finish();
			Fsm.Event(boolVariable.Value ? isTrue : isFalse);
		}
	}
}
