/*
 * Push error codes, numbered consecutively from 4000 to 4006, each naming a failed check.
 */
namespace Jalnodor.Libraries.DarkMatter
{
	public enum PushErrorCode
	{
		UNSUPPORTED_PLATFORM = 4000,
		MANIFEST_DISABLED = 4001,
		USERID_NULL_OR_EMPTY = 4002,
		PUSH_TOKEN_NULL_OR_EMPTY = 4003,
		USER_SESSION_TOKEN_NULL_OR_EMPTY = 4004,
		PERMISSION_REQUEST_IN_PROGRESS = 4005,
		PERMISSION_REQUEST_FAILED = 4006
	}
}
