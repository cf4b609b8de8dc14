/*
 * Raises an event after the attached camera renders each frame, and drops every subscriber when
 * the object is destroyed.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
	public delegate void OnEndOfFrameDelegate();

	public class CameraEndOfFrameDelegate : MonoBehaviour
	{
		public event OnEndOfFrameDelegate endOfFrameEvent;

		void OnPostRender()
		{
			if (endOfFrameEvent != null)
			{
				endOfFrameEvent();
			}
		}

		void OnDestroy()
		{
			endOfFrameEvent = null;
		}
	}
}
