/*
 * PlayerPrefs key where userToken persists the token and reloads it when empty.
 */
namespace Jalnodor.Libraries.DarkMatter {
    public class UserServicePlayerPrefKeys {

        public const string                            USER_TOKEN = "Jalnodor.Libraries.UserToken";
    }
}
