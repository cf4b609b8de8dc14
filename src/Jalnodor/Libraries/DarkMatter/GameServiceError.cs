/*
 * Defines the game service error table that PreInitialize registers with the error service. Each
 * entry maps an error code's name to a number and message, and GameService raises errors by those
 * same names.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public class GameServiceError : DarkMatterError
    {
        /// <summary>
        /// Base number for this table; entries take 1000 through 1009 in order.
        /// </summary>
        public const int GAME_SERVICE_ERROR_RANGE = 1000;
        /// <summary>
        /// Keys are enum names from ToString, matching the strings GameService passes to error and
        /// errorWithEvent.
        /// </summary>
        internal static Dictionary<string, ErrorData> _gsErrors = new Dictionary<string,ErrorData>()
        {
            {GameServiceErrorCode.MANIFEST_INVALID.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE, "The gameService node in the manifest is missing or invalid.")},
            {GameServiceErrorCode.DEFAULT_CONFIG_INVALID.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 1, "The default configuration provided is invalid.")},
            {GameServiceErrorCode.ACTIVECONFIG_INVALID_MANIFEST.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 2, "The game service configuration setup in the manifest is invalid or has invalid parameters.")},
            {GameServiceErrorCode.ACTIVECONFIG_INVALID_DEFAULT.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 3, "The default game service configurations passed into initialize is invalid.")},
            {GameServiceErrorCode.URL_INVALID.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 4, "The url provided is null or empty.")},
            {GameServiceErrorCode.FAILED_TO_IDENTIFY.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 5, "Game Service failed to identify with the server.")},
            {GameServiceErrorCode.CONFIGURATION_CHANGED_ISSUE.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 6, "Too many configurations have been detected on initialization. Check your game service configurations to ensure at most one configuration change at launch.")},
            {GameServiceErrorCode.INSTALLID_ALREADY_SET.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 7, "Only set the install id if you're migrating to DarkMatter from an older game server implementation. Otherwise the library will handle the installId.")},
            {GameServiceErrorCode.LOGIN_FACEBOOK_INVALID_TOKEN.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 8, "Null or invalid Facebook token")},
            {GameServiceErrorCode.RESOLVE_CONFLICT_INVALID_PARAMETERS.ToString(), new ErrorData(GAME_SERVICE_ERROR_RANGE + 9, "The Facebook token or user account provided are not valid.")}
        };
    }
}
