/*
 * PlayMaker action that looks up a global window by handle id through the injected
 * GlobalWindowManager and calls Remove with a null argument on it, then finishes. An unknown id
 * makes the manager log an error and return null, so the lookup must succeed.
 */
using UnityEngine;

using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Core.Handles;
using Zenject;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Removes a global window from display.")]
	public class RemoveGlobalWindow : FsmStateAction
	{
		[Inject]
		private GlobalWindowManager m_GlobalWindowManager;

		[RequiredField]
		public string m_GlobalWindowHandleId;

		public string globalWindowHandleId
		{
			get { return m_GlobalWindowHandleId; }
			set { m_GlobalWindowHandleId = value; }
		}

		public override void Reset ()
		{	
		}
		
		public override void OnEnter ()
		{
			m_GlobalWindowManager.GetGlobalWindow(GlobalWindowHandles.Instance.GetHandleForId(m_GlobalWindowHandleId)).Remove(null);
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
