/*
 * Manifest node and field names that the user service reads.
 */
namespace Jalnodor.Libraries.DarkMatter {

    public class UserServiceManifestKeys {

        public const string                            SERVICE = "userService";
    
        public const string                            DATA_TITLE = "_title";
        public const string                            DATA_GAMECONFIG = "_gameConfig";
        public const string                            DATA_INITVALUE = "_initValue";

        /// <summary>
        /// Read under the userService node during Initialize; if the value is missing, it defaults
        /// to false.
        /// </summary>
        public const string                            SEND_ANALYTICS = "sendAnalytics";
    }
}
