/*
 * PlayMaker action that pushes an assigned UIWindow through the injected UIScreenManager and
 * finishes at once; the manager field is filled only by Zenject injection.
 */
using UnityEngine;

using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.Widget;
using Zenject;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Presents a window on a screen.")]
	public class PresentWindow : FsmStateAction
	{
		[Inject]
		private UIScreenManager m_UIScreenManager;

		[RequiredField]
		[SerializeField]
		public UIWindow m_WindowToPresent;

		public override void Reset ()
		{	
		}
		
		public override void OnEnter ()
		{
			m_UIScreenManager.PresentWindow(m_WindowToPresent);
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
