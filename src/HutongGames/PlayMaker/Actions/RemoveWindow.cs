/*
 * PlayMaker action that calls Remove with a null argument on the assigned UIWindow and finishes in
 * the same frame.
 */
using UnityEngine;

using LanvaTia.Widget;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("LanvaTia/Core")]
	[Tooltip("Removes a window from a screen, returning it to it's original container.")]
	public class RemoveWindow : FsmStateAction
	{
		[RequiredField]
		[SerializeField]
		public UIWindow m_Window;

		public override void Reset ()
		{	
		}
		
		public override void OnEnter ()
		{
			m_Window.Remove(null);
			Finish();
		}
		
		public override void OnExit ()
		{
		}
	}
}
