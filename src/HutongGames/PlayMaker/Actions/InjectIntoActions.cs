/*
 * PlayMaker action that asks the assigned FsmInjector to inject into actions, then finishes at
 * once in the same frame.
 */
using UnityEngine;
using LanvaTia.App.Core;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Inject into actions.")]
	public class InjectIntoActions : FsmStateAction
	{
		[RequiredField]
		[SerializeField]
		public FsmInjector m_Injector;
		
		public override void Reset ()
		{	
		}
		
		public override void OnEnter ()
		{
			m_Injector.InjectIntoActions();
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
