/*
 * String constants naming the push service's manifest keys and the keys of its token data.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Push.cs writes "pushService", "enabled" and "removeOldTokenOnUpdate" as literals rather than
    /// using these constants, so changing a value here doesn't change what it reads.
    /// </summary>
    public class PushManifestKeys 
    {
	    //================================================================================
	    // Keys
	    //--------------------------------------------
	    public const string key_root 						= "pushService";

	    public const string key_enabled 					= "enabled";
	    public const string key_permissionTimeout 			= "permissionTimeout";
	    public const string key_removeOldTokenOnUpdate 		= "removeOldTokenOnUpdate";
    }

    /// <summary>
    /// key_token matches the "token" key the native bridge reads, and key_olduserid matches the
    /// "old_user_id" field updateTokenForUser sends.
    /// </summary>
    public class PushDataKeys
    {
	    //================================================================================
	    // Keys
	    //--------------------------------------------
	    public const string key_token						= "token";
	    public const string key_message						= "message";
	    public const string key_olduserid					= "old_user_id";
    }
}
