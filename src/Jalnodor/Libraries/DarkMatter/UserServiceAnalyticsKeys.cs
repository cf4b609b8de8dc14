/*
 * Event names and category labels that UserService and UserServiceProfile pass to the error
 * service and DarkMatter logging when an operation fails.
 */
namespace Jalnodor.Libraries.DarkMatter {

    public class UserServiceAnalyticsKeys {

        /// <summary>
        /// Tags the rejections from Initialize, whether a dependency is null or the manifest or
        /// game service is not yet initialized.
        /// </summary>
        public const string                        NAME_INIT = "_usinite";
        public const string                        NAME_INIT_USER = "_usinitusre";
        public const string                        NAME_PROFILE_ADD = "_usadde";
        public const string                        NAME_PROFILE_GET = "_usgete";
        public const string                        NAME_PROFILE_SET = "_ussete";
        /// <summary>
        /// Logged by getBankValue and getStorageValue when the key is unknown, together with a bank
        /// or storage category.
        /// </summary>
        public const string                        NAME_INV_GET = "_usinvgete";
        public const string                        NAME_INV_SET = "_usinvsete";

        public const string                        CATEGORY_TYPE_BANK = "bank";
        public const string                        CATEGORY_TYPE_STORAGE = "storage_data";

        public const string                        CATEGORY_OPP_GET = "get";
        public const string                        CATEGORY_OPP_POST = "post";
    }
}
