using UnityEngine;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// Canvas object. Allows us to return the canvas to it's original parent.
	/// </summary>
	public class CanvasObject : MonoBehaviour
	{
		private GameObject m_Parent;

		public void Awake()
		{
			// A root-level canvas keeps a null parent and is restored to the scene root.
			if (transform.parent != null) {
				m_Parent = transform.parent.gameObject;
			}
		}

		public void RestoreParent()
		{
			//Return canvas to its original parent.
			if (m_Parent == null) {
				// Passing false keeps local values, so the canvas keeps its layout rather than its
				// world position.
				transform.SetParent (null, false);
			} else {
				transform.SetParent (m_Parent.transform, false);
			}
		}
	}
}
