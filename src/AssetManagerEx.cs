using LanvaTia.App.Core.AssetManagement;

public static class AssetManagerEx
{
	/// <summary>
	/// Loads an asset from a loaded bundle. wholeWord: the bundle's name must equal bundleName, else
	/// containing it is enough (variant bundles), as in AssetManager.GetLoadedAssetBundle.
	/// Null when no such bundle is loaded or it has no such asset.
	/// </summary>
	public static T LoadAsset<T>(this AssetManager assetManager, string bundleName, string assetName, bool wholeWord) where T : UnityEngine.Object
	{
		var bundle = assetManager.GetLoadedAssetBundle(bundleName, wholeWord);
		if (bundle == null)
		{
			UnityEngine.Debug.LogError("Asset bundle not loaded: " + bundleName + " (for " + assetName + ")");
			return null;
		}
		return bundle.LoadAsset<T>(assetName);
	}
}
