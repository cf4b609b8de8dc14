/*
 * Maps each push error code name to its number and message, counting up from PUSH_ERROR_RANGE:
 * UNSUPPORTED_PLATFORM is 4000, MANIFEST_DISABLED 4001, and so on to PERMISSION_REQUEST_FAILED at
 * 4006. Push.PreInitialize passes this table to DarkMatterErrorService.registerErrors.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public class PushError : DarkMatterError
    {
        public const int PUSH_ERROR_RANGE = 4000;

        /// <summary>
        /// Keys are enum member names from ToString, so renaming a PushErrorCode member changes its
        /// key; a repeated key makes the initializer throw when the type is first used.
        /// </summary>
        internal static Dictionary< string, ErrorData> _errors = new Dictionary<string, ErrorData>()
        {
            { PushErrorCode.UNSUPPORTED_PLATFORM.ToString(), 				new ErrorData( PUSH_ERROR_RANGE, "Push is not supported on the current platfrom." ) },

            { PushErrorCode.MANIFEST_DISABLED.ToString(), 					new ErrorData( PUSH_ERROR_RANGE+1, "Push service is disabled in the manifest." ) },
            { PushErrorCode.USERID_NULL_OR_EMPTY.ToString(), 				new ErrorData( PUSH_ERROR_RANGE+2, "The userId is null or empty." ) },
            { PushErrorCode.PUSH_TOKEN_NULL_OR_EMPTY.ToString(), 			new ErrorData( PUSH_ERROR_RANGE+3, "Push token is null or empty." ) },
            { PushErrorCode.USER_SESSION_TOKEN_NULL_OR_EMPTY.ToString(), 	new ErrorData( PUSH_ERROR_RANGE+4, "The user session token is null or empty. A session token is required to upload a users push token." ) },



			{ PushErrorCode.PERMISSION_REQUEST_IN_PROGRESS.ToString(), 		new ErrorData( PUSH_ERROR_RANGE+5, "A push permission request is already in progress." ) },
            { PushErrorCode.PERMISSION_REQUEST_FAILED.ToString(), 			new ErrorData( PUSH_ERROR_RANGE+6, "Request for push permissions failed. See log for more details." ) },


	    };
    }
}
