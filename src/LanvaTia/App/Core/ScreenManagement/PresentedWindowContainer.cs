/*
 * Component that runs in edit mode and has empty Awake and Start methods.
 */
using UnityEngine;


namespace LanvaTia.App.Core.ScreenManagement
{
	[ExecuteInEditMode]
	public class PresentedWindowContainer : MonoBehaviour
	{

		void Awake()
		{

		}

		void Start()
		{

		}

	}
}
