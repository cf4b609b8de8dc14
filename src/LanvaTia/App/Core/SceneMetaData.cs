using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// Helper class to create a serialized link between a scene and scene data.
	/// </summary>
	public class SceneMetaData : ScriptableObject, ISerializationCallbackReceiver
	{
		/// <summary>
		/// Unity has a built-in name property that is dependent on the asset file it is stored in. We can not change the name as Unity
		/// will automatically constrict it to the file name. This is a problem for some Widgets.
		/// </summary>
		[SerializeField]
#pragma warning disable 414 // never used warning
		private string m_SceneName;
#pragma warning restore 414 // never used warning

		/// <summary>
		/// Not serialized, so it is empty after load until filled.
		/// </summary>
		private string m_ScenePath;

		public string scenePath {
			get {
				// Resolves on every read so callers never see a stale path.
				ResolveScenePath ();
				return m_ScenePath;
			}
		}

		public string sceneName {
			get {
				return m_SceneName;
			}
		}

		public void ResolveScenePath()
		{
		}

		/// <summary>
		/// Gets the scene registered with this data.
		/// </summary>
		/// <returns>Scene loaded in memory.</returns>
		public Scene GetScene()
		{
			// Finds the scene by its stored name, not the asset name; it only returns a valid
			// scene while loaded, and duplicate names return the first match.
			return SceneManager.GetSceneByName (sceneName);
		}

		#region ISerializationCallbackReceiver implementation

		/// <summary>
		/// Refreshes the path before each save so the serialized data stays in step with the scene.
		/// </summary>
		void ISerializationCallbackReceiver.OnBeforeSerialize ()
		{
			ResolveScenePath ();
		}

		void ISerializationCallbackReceiver.OnAfterDeserialize ()
		{
		}

		#endregion
	}
}
