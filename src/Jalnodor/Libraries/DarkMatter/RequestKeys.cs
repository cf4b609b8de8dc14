namespace Jalnodor.Libraries.DarkMatter
{
	public enum RequestKeys
	{
		/// <summary>
		/// Each key is followed by a comment showing the response entry it names.
		/// </summary>
		changes,
		// success - { "changes", <json-string> },
		storage_data,

		// success-load - { "storage_data", <json-string> }
		success
		// success-save - { "success", true/false }
	}
}
