// Stand-in for Fabric Crashlytics (Fabric.Crashlytics): breadcrumbs, keys and user id are printed; Crash() only prints, it does not end the program.
using UnityEngine;

namespace Fabric.Crashlytics
{
	public static class Crashlytics
	{
		public static void Log(string message)
		{
			Debug.Log("[Crashlytics] Log " + message);
		}

		public static void SetKeyValue(string key, string value)
		{
			Debug.Log("[Crashlytics] SetKeyValue " + key + "=" + value);
		}

		public static void SetUserIdentifier(string identifier)
		{
			Debug.Log("[Crashlytics] SetUserIdentifier " + identifier);
		}

		public static void Crash()
		{
			Debug.Log("[Crashlytics] Crash requested (the stand-in does not crash)");
		}
	}
}
