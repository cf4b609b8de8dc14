/*
 * Parameter name under which load and save send the stored user token.
 */
namespace Jalnodor.Libraries.DarkMatter {

    public class UserServiceHeaderKeys {

        public const string                USER_TOKEN = "user_token";
    }
}
