namespace LanvaTia.App.Core
{
	/// <summary>
	/// Coroutine scope.
	/// Control the life cycle of the coroutine's instance.
	/// Application : DestroyOnLoad = false (Auto unload by NEXT SCENE, manual unload by ApplicationManager.DestroyOnLoadAssets())
	/// Context : DestroyOnLoad = true (Auto unload by CURRENT SCENE)
	/// Level : DestroyOnLoad = false (Hard set unload by CALLER's SCENE)
	/// </summary>
	public enum CoroutineScope
	{
		/// <summary>
		/// Members have implicit values 0 to 2, so reordering changes which number means which
		/// scope.
		/// </summary>
		Application,
		Context,
		Level,
	}
}
