/*
 * Field names used in request bodies, and the keys under which conflict profiles are added to a
 * merge-conflict error's data.
 */
using UnityEngine;
using RSG;
using TinyJSON;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using BestHTTP;

namespace Jalnodor.Libraries.DarkMatter
{
    public class GameServiceRequestKeys
    {
        /// <summary>
        /// Same text as the response key, so a user id read from a response can be sent back under
        /// it.
        /// </summary>
        public const string USER_ID = "user_id";
        public const string FACEBOOK_TOKEN = "token";
        public const string USER_CONNECTED_USER = "connected_user_id";
        public const string FACEBOOK_FORCEOVERWRITE = "force_overwrite";
        
        /// <summary>
        /// Not sent to the server; loginFacebook adds the guest and connected profiles to the
        /// conflict error's data under these two keys.
        /// </summary>
        public const string CONFLICT_ACCOUNT_GUEST = "profile_guest";
        public const string CONFLICT_ACCOUNT_FACEBOOK = "profile_connected_user";
    }
}
