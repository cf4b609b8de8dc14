/*
 * Game system that registers with the injected GameSystemManager on Start and unregisters on
 * destroy, presents windows by logging and pushing them onto a serialized UIWindowStack, and
 * forwards named events to a window's PlayMakerFSM. Its level, context and pause hooks are empty.
 */
using UnityEngine;

using Zenject;

using LanvaTia.App.Core;
using LanvaTia.Widget;


namespace LanvaTia.App.Core.ScreenManagement
{
	public class UIScreenManager : AbstractGameSystem
	{
		[Inject]
		private GameSystemManager m_GameSystemManager;

		[Inject]
		private Logger m_Logger;

		[SerializeField]
		private UIWindowStack windowStack;

        void Start()
        {
			//Register our global scene manager.
			m_GameSystemManager.RegisterGameSystem (this);
        }

		void OnDestroy()
		{
			m_GameSystemManager.UnresgisterGameSystem (this);
		}

		public void PresentWindow(UIWindow window)
		{
			m_Logger.LogMessage(string.Format("Presenting window [<color=white>{0}</color>].", window.gameObject.name, gameObject.name), string.Empty);

			// The stack holds the presentation order; this manager keeps no window list of its
			// own.
			windowStack.PushUIWindow(window);
		}

		public void SendEventToWindow(UIWindow window, string eventName)
		{
			// Windows without a PlayMakerFSM component ignore the event rather than fail.
			PlayMakerFSM fsm = window.GetComponent<PlayMakerFSM>();
			if (fsm != null) {
				fsm.SendEvent(eventName);
			}
		}

		#region Implementation of AbstractGameSystem

		public override void OnLevelLoaded (Level aLevel)
		{
		}

		public override void OnLevelReset (Level aLevel)
		{
		}

		public override void OnContextLoaded (Context aContext)
		{
		}

		public override void OnContextUnloaded (Context aContext)
		{
		}

		public override void OnAppPaused ()
		{
		}

		public override void OnAppResumed ()
		{
		}

		#endregion
	}
}
