/*
 * Declares an inspector-serializable UnityEvent carrying an int and a GameObject.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Hearts.UI.ScrollableView
{
	[System.Serializable]
	public class InfinityScrollEvent : UnityEvent<int, GameObject>
	{
	}
}
