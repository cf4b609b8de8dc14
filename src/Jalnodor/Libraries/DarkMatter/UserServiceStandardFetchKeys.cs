/*
 * Fetch queue ids; InitializeLocalUser passes ON_LOAD when loading an existing user.
 */
namespace Jalnodor.Libraries.DarkMatter {
    public class UserServiceStandardFetchKeys {

        public const string                        ON_LOAD = "onLoad";
        public const string                        ON_CONFLICT = "onConflict";
    }
}
