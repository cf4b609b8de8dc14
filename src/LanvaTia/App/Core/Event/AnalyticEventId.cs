namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// App-level analytics events (sent as (int)).
	/// </summary>
	public enum AnalyticEventId
	{
		InitialBoot = 1800,
		ContextSwitch,
		ManifestSilentFetchComplete,
		AssetSilentFetchComplete
	}
}
