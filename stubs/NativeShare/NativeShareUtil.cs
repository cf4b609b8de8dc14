// Stand-in for the native share plugin (NativeShareUtil): nothing is shared; the request is printed.
using UnityEngine;

public static class NativeShareUtil
{
	public static void Share(string body, string filePath, string url, string subject)
	{
		Debug.Log("[NativeShare] share \"" + subject + "\": " + body + (string.IsNullOrEmpty(url) ? "" : " " + url) + (string.IsNullOrEmpty(filePath) ? "" : " file " + filePath));
	}
}
