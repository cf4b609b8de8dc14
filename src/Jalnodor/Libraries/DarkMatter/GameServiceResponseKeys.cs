/*
 * Field names that GameService reads from response data and error data.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    public class GameServiceResponseKeys
    {
        public const string USER_ID = "user_id";
        public const string USER_TOKEN = "user_token";
        public const string USER_CONNECTED_USER = "connected_user_id";
    }
}
