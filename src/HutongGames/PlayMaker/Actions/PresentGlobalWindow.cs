/*
 * PlayMaker action that resolves a string id to a global window handle, fetches that window from
 * the injected GlobalWindowManager and pushes it through UIScreenManager, then finishes. Both
 * managers arrive by Zenject field injection, so the action must be injected before it enters.
 */
using LanvaTia.App.Core;
using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Core.Handles;
using Zenject;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Presents a global window on a screen.")]
	public class PresentGlobalWindow : FsmStateAction
	{
		[Inject]
		private GlobalWindowManager m_GlobalWindowManager;

		[Inject]
		private UIScreenManager m_UIScreenManager;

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
			m_UIScreenManager.PresentWindow(m_GlobalWindowManager.GetGlobalWindow(GlobalWindowHandles.Instance.GetHandleForId(m_GlobalWindowHandleId)));
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
