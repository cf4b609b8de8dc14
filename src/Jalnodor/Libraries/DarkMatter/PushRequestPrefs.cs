/*
 * Holds the string keys for the push token and the permission-request flag.
 */
namespace Jalnodor.Libraries.DarkMatter
{
	public class PushRequestKeys
	{
		public const string key_token = "push_token";
	}
	
	public class PushPlayerPrefKeys
	{
		public const string has_requested_permissions = "Push:has_requested_permissions";
	}
}
