namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// App lifecycle report ids (compared as (int)).
	/// </summary>
	public enum SSAnalyticReportInId
	{
		LoadApp = 1900
	}

	public enum SSAnalyticReportOutId
	{
		Quit = 1901
	}
}
