using System.Collections.Generic;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

using Zenject;

using LanvaTia.App.Core;
using LanvaTia.App.Core.Handles;
using LanvaTia.Widget;


namespace LanvaTia.App.Core.ScreenManagement
{
	/// <summary>
	/// Shared windows are reparented under this object after their scenes load.
	/// </summary>
	[RequireComponent(typeof(UnpresentedWindowContainer))]
	public class GlobalWindowManager : MonoBehaviour
	{
		[SerializeField]
		[Inject]
		private readonly ZenjectSceneLoader m_SceneLoader;

		/// <summary>
		/// Scene names accumulate across calls, so calling LoadGlobalWindows twice scans earlier
		/// scenes again and adding the same key twice throws.
		/// </summary>
		private List<string>  sceneNames = new List<string>();

		[Inject]
		Logger logger;
		[Inject]
		AppHubEventGenerator m_AppHubEventGenerator;

		Dictionary<string, UIWindow> m_GlobalWindows = new Dictionary<string, UIWindow>();

		public UIWindow GetGlobalWindow(LanvaTia.App.Core.HandleGeneration.Handle dialogHandle)
		{
			// Keyed by the handle's object name, which must equal the window's GameObject name.
			if(m_GlobalWindows.ContainsKey(dialogHandle.objectName))
			{
				return m_GlobalWindows[dialogHandle.objectName];
			}

			logger.LogError(string.Format("Global window manager does not contain a UIWindow with name [<color=white>{0}</color>].", dialogHandle.objectName), string.Empty);
			return null;
		}

		/// <summary>
		/// Loads the global window scenes into the global window canvas.
		/// </summary>
		/// <param name="globalWindowDataList">List of global window data whose scenes to load.</param>
		public void LoadGlobalWindows(List<GlobalWindowData> globalWindowDataList)
		{
			sceneNames.Clear();
			for(int i=0; i<globalWindowDataList.Count; i++)
			{
				sceneNames.Add(globalWindowDataList[i].sceneName);
				// Child mode loads each scene under this container; the loads finish
				// asynchronously.
				m_SceneLoader.LoadSceneAdditive(globalWindowDataList[i].sceneName, LoadSceneContainerMode.Child);	
			}

			StartCoroutine(WaitUntilNextFrameThenLoadWindows());
		}

		/// <summary>
		/// Waits until every requested scene has finished loading before scanning its root objects
		/// for the window container.
		/// </summary>
		IEnumerator WaitUntilNextFrameThenLoadWindows()
		{
			//Wait until the scenes have loaded.
			yield return new WaitUntil(() => sceneNames.TrueForAll(n => SceneManager.GetSceneByName(n).isLoaded));

			for(int i=0; i<sceneNames.Count; i++)
			{
				string sceneName = sceneNames[i];
				Scene scene = SceneManager.GetSceneByName(sceneName);

				GameObject[] rootObjects = scene.GetRootGameObjects();

				bool namedCanvasFound = false;

				for (int j=0; j < rootObjects.Length; j++)
				{
					if (rootObjects[j].GetComponent<UnpresentedWindowContainer>()) 
					{
						namedCanvasFound = true;

						UnpresentedWindowContainer namedCanvas = rootObjects[j].GetComponent<UnpresentedWindowContainer>();
						
						// Get a list of GlobalWindowHandles object names.
						Dictionary<string, LanvaTia.App.Core.HandleGeneration.Handle> handles = GlobalWindowHandles.Instance.handles;
						// The keys list is filled but never read.
						List <string> keysList  = new List<string>();
						List<string> globalWindowNames = new List<string>();
						foreach (KeyValuePair<string, LanvaTia.App.Core.HandleGeneration.Handle> pair in handles) {
							keysList.Add(pair.Key);
							globalWindowNames.Add(pair.Value.objectName);
						}
						
						// We have found the canvas which holds our global windows.
						List<UIWindow> uiWindows = new List<UIWindow>();
						// Iterate through the children of the canvas and get a list of UIWindows.
						for (int k=0; k<namedCanvas.transform.childCount; k++) 
						{
							// Only direct children of the container are checked, not deeper
							// descendants.
							if (namedCanvas.transform.GetChild(k).GetComponent<UIWindow>())
							{
								// Check if global window handle exists.
								if(globalWindowNames.Contains(namedCanvas.transform.GetChild(k).gameObject.name))
								{
									uiWindows.Add(namedCanvas.transform.GetChild(k).GetComponent<UIWindow>());	
						
									//Add a dictionary entry for the global window.
									m_GlobalWindows.Add(globalWindowNames[globalWindowNames.IndexOf(namedCanvas.transform.GetChild(k).gameObject.name)], namedCanvas.transform.GetChild(k).GetComponent<UIWindow>());
								}
							} 
							
						}
						
						// Transfer control of each UIWindow to the UIScreenManager.
						for (int k=0; k<uiWindows.Count; k++) 
						{	
							// Reparent the UIWindow to the UIScreenManager.
							Transform window = uiWindows[k].transform;
							// Reparent with local values kept before Initialize, since Initialize
							// registers the current parent as the original container.
							window.SetParent(transform, false);						
							// When we have reparented we should run our Widget skinning and stuff.
							window.GetComponent<UIWindow>().Initialize();
							logger.LogMessage(string.Format("Control of window [<color=white>{0}</color>] transferred to global window manager.", window.gameObject.name), string.Empty);
						}
					}
				}
				
				if (!namedCanvasFound) {
					logger.LogError(string.Format("No Unpresented Window Container found in scene [<color=white>{0}</color>].", sceneName), string.Empty);
				} 
			}
			// Raised after every scene has been scanned, whether or not windows were found.
			m_AppHubEventGenerator.GlobalWindowsLoaded();
		}
	}
}
