using LanvaTia.App.Core.Data;

namespace LanvaTia.App.Core.Bootstrapping
{
	[DontSave]
	[Manifest]
	public class BootstrapConfig : IGlobalData
	{
		// these mode control when we should load these service during bootstrap time
		public BootstrapLoadingType localizationLoadingType = BootstrapLoadingType.Async;
		/// <summary>
		/// Each loader's loading mode can be set on its own; all three default to Async.
		/// </summary>
		public BootstrapLoadingType manifestLoadingType = BootstrapLoadingType.Async;
		public BootstrapLoadingType assetBundleLoadingType = BootstrapLoadingType.Async;
		
		// this time is use to refresh bootstrap manifest data, this data hold info about server path
		public int expireDataTime = 15; // unit minute
	}
}
