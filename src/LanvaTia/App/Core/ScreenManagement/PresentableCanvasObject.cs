/*
 * Remembers the UnpresentedWindowContainer an object sits under when Initialize runs and
 * subscribes to its onDestroy. If that container is destroyed, each PresentableCanvasObject found
 * in this hierarchy, this one included, reparents to its own remembered container, then this
 * object is destroyed; OnDestroy unsubscribes.
 */
using UnityEngine;

namespace LanvaTia.App.Core.ScreenManagement
{
	public abstract class PresentableCanvasObject : MonoBehaviour
	{
		private UnpresentedWindowContainer m_OriginalCanvas;

		private UnpresentedWindowContainer originalCanvas
		{
			set
			{
				// Unsubscribing from the old container, and removing before adding on the new one,
				// keeps exactly one subscription.
				if (m_OriginalCanvas != null) {
					m_OriginalCanvas.onDestroy -= OriginalCanvasDestroyed;
				}
				m_OriginalCanvas = value;
				m_OriginalCanvas.onDestroy -= OriginalCanvasDestroyed;
				m_OriginalCanvas.onDestroy += OriginalCanvasDestroyed;
			}
		}

		public void Initialize()
		{
			if (transform.parent.GetComponent<UnpresentedWindowContainer> ()) {
				originalCanvas = transform.parent.GetComponent<UnpresentedWindowContainer> ();
			}
		}

		private void OriginalCanvasDestroyed()
		{
			// Unity's overloaded null check is true once this object is destroyed, so a late event
			// does nothing.
			if (this == null) {
				return;
			}

			//Destroy the canvas children if the original canvas is destroyed.
			PresentableCanvasObject[] presentableCanvasObjects = GetComponentsInChildren<PresentableCanvasObject>();
			for (int i=0; i<presentableCanvasObjects.Length; i++) {
				presentableCanvasObjects[i].ReturnToOffScreenCanvas();
			}
			Destroy(gameObject);
		}

		protected virtual void OnDestroy()
		{
			if (m_OriginalCanvas != null) {
				m_OriginalCanvas.onDestroy -= OriginalCanvasDestroyed;
			}
		}

		protected bool ReturnToOffScreenCanvas()
		{
			//Return to our original canvas.
			if (m_OriginalCanvas != null) {
				gameObject.transform.SetParent (m_OriginalCanvas.transform, false);
				return true;
			}
			return false;
		}
	}
}
