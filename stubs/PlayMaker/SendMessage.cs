// Stand-in for PlayMaker's stock SendMessage action (HutongGames.PlayMaker.Actions): sends a Unity message
// (a method by name, private ones too) to the target game object, as GameObject.SendMessage does.
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[System.Serializable]
	public class FunctionCall
	{
		public string FunctionName = "";
	}
}

namespace HutongGames.PlayMaker.Actions
{
	public class SendMessage : FsmStateAction
	{
		public FsmOwnerDefault gameObject;
		public SendMessageOptions options;
		public FunctionCall functionCall;

		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go != null)
				go.SendMessage(functionCall.FunctionName, options);
			Finish();
		}
	}
}
