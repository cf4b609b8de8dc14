/*
 * Extension that turns on the Toggle at one child position under a ToggleGroup and turns the
 * others off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
	public static class CustomExtensionMethods
	{
		public static void SetToggleOnAtIndex(this ToggleGroup toggleGroup, int activeIndex)
		{
			int index = 0;
			foreach (Transform child in toggleGroup.transform)
			{
				Toggle toggle = child.GetComponent<Toggle>();
				if (toggle != null)
				{
					toggle.isOn = index == activeIndex;
				}
				// Advances for every child, with or without a Toggle, so children [Label, A, B]
				// with index 1 select A.
				index++;
			}
		}
	}
}
