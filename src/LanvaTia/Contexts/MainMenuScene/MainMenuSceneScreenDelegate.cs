/*
 * Supplies empty handlers for the main menu context's loaded, unloaded and destroyed callbacks.
 */
using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.Contexts.MainMenuScene
{
	public class MainMenuSceneScreenDelegate : AbstractContextDelegate
	{
		public override void OnContextLoaded(Context applicationScreen){
			
		}
		public override void OnContextUnloaded(Context applicationScreen){
		}

		public override void OnContextDestroyed(Context applicationScreen)
		{
			
		}
	}
}
