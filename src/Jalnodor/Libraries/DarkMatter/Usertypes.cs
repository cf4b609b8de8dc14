/*
 * Tracks two lists of usertype labels. Server types are set from the manifest response; dynamic
 * types are read from the manifest's QA section or added at runtime, and a method value is sent
 * along with them. Manifest calls AddUsertypesToRequestURL while building its request URL and
 * calls UpdateValuesFromManifest after each response, so the newest manifest's QA settings replace
 * the dynamic list. The allowOverride setting from that section gates runtime adds, removes and
 * method changes.
 */
using System;
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public class Usertypes : IUsertypes
    {
        private const string QA_MF_KEY                      = "qa";
        private const string QA_USERTYPES_KEY               = "usertypes";
        private const string QA_USERTYPES_VALUES_KEY        = "values";
        private const string QA_USERTYPES_METHOD_KEY        = "method";
        private const string QA_USERTYPES_ALLOWOVERRIDE_KEY = "allowOverride";
        private const string USERTYPES_PREFS_KEY            = "Jalnodor.Libraries.DarkMatter.Manifest.UserTypes";

        [NonSerialized]
        private UsertypeMethod          _userTypesMethod        = UsertypeMethod.Override;
        [NonSerialized]
        private List<string>            _userTypesDynamic       = new List<string>();
        [NonSerialized]
        private List<string>            _userTypesServer        = new List<string>();

        private IManifest               _manifest;

        /// <summary>
        /// Read from qa/usertypes/allowOverride. When it is false, AddUserType, RemoveUserType and
        /// SetUserTypeMethod change nothing and return false, but ClearAllUserTypes still clears.
        /// </summary>
        private bool                    _usertypesAllowOverride = true;

        private static IUsertypes       _instance               = null;

        // private init makes this a singleton
        private Usertypes()
        {
        }
        public static IUsertypes Instance 
        {
            get 
            {
                if (_instance == null)
                {
                	_instance = new Usertypes();
            	}
            	return _instance;
            }
        }
        public static void Reset()
        {
            _instance = null;
        }

        [NonSerialized]
        private bool _initialized;
        public bool initialized
        {
            get
            {
                return _initialized;
            }
            private set
            {
                _initialized = value;
            }
        }

        public void PreInitialize()
        {
        }

        public void Initialize()
        {
            Initialize(Manifest.Instance);
        }

        /// <summary>
        /// Starts both lists empty, then fills the dynamic types and settings from the given
        /// manifest, so anything set earlier is dropped.
        /// </summary>
        public void Initialize(IManifest manifest)
        {
            if (manifest == null)
            {
                throw DarkMatterErrorService.Instance.error(DarkMatterErrorCode.DependenciesNull.ToString());
            }
            _userTypesServer    = new List<string>();
            _userTypesDynamic   = new List<string>();

            _manifest    = manifest;
            UpdateValuesFromManifest(_manifest);

            initialized = true;
        }

        /// <summary>
        /// Adds nothing when there are no dynamic types. Example: dynamic ["a","b"] with method
        /// Override appends "&amp;usertypes[]=a&amp;usertypes[]=b&amp;method=Override".
        /// </summary>
        public string AddUsertypesToRequestURL(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return url;
            }

            string ret      = url;
            if (_userTypesDynamic != null && _userTypesDynamic.Count > 0)
            {
                foreach (string ut in _userTypesDynamic)
                {
                    ret += "&" + "usertypes[]" + "=" + ut;
                }
                ret += "&" + "method" + "=" + _userTypesMethod.ToString();
            }
            return ret;
        }

        /// <summary>
        /// Dynamic types are cleared first, so runtime additions are lost on each refresh, and the
        /// list stays empty when the manifest has no qa/usertypes/values. When that list is
        /// present, the manifest's own list object becomes the dynamic list.
        /// </summary>
        public void UpdateValuesFromManifest(IManifest manifest)
        {
            if (manifest != null)
            {
                _userTypesDynamic.Clear();
                List<string> dynamicUsertypes    = manifest.GetValue<List<string>>(null, QA_MF_KEY, QA_USERTYPES_KEY, QA_USERTYPES_VALUES_KEY);
                if (dynamicUsertypes != null)
                {
                    _userTypesDynamic                = dynamicUsertypes;
                }
                _userTypesMethod            = manifest.GetValue(UsertypeMethod.Override, QA_MF_KEY, QA_USERTYPES_KEY, QA_USERTYPES_METHOD_KEY);
                // A converted number outside the enum's defined values falls back to Override.
                if (!Enum.IsDefined(typeof(UsertypeMethod), _userTypesMethod))
                {
                    _userTypesMethod        = UsertypeMethod.Override;
                }
                _usertypesAllowOverride     = manifest.GetValue<bool>(true, QA_MF_KEY, QA_USERTYPES_KEY, QA_USERTYPES_ALLOWOVERRIDE_KEY);
            }
        }

        public IList<string> userTypesDynamic
        {
            get
            {
                return _userTypesDynamic.AsReadOnly();
            }
        }
        public IList<string> userTypesServer
        {   
            get
            {
                return _userTypesServer.AsReadOnly();
            }
        }
        /// <summary>
        /// Server types come first, then dynamic types not already included, returned as a new
        /// read-only list. Example: server [a,b] and dynamic [b,c] give [a,b,c]. Duplicates within
        /// the server list are kept.
        /// </summary>
        public IList<string> userTypesAll
        {
            get
            {
                List<string> returnUserTypes    = new List<string>(_userTypesServer.Count + _userTypesDynamic.Count);
                returnUserTypes.AddRange(_userTypesServer);
                foreach (string usertype in _userTypesDynamic)
                {
                    if (!returnUserTypes.Contains(usertype))
                    {
                        returnUserTypes.Add(usertype);
                    }
                }
                return returnUserTypes.AsReadOnly();
            }
        }

        /// <summary>
        /// Stores the given list itself, so later changes the caller makes to it show through
        /// userTypesServer.
        /// </summary>
        public void SetServerUserTypes(List<string> ut)
        {
            _userTypesServer    = ut;
        }
        /// <summary>
        /// Returns true when overriding is allowed, even if the type was already present, and never
        /// adds it twice.
        /// </summary>
        public bool AddUserType(string ut)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(ut) && _usertypesAllowOverride)
            {
                if (!_userTypesDynamic.Contains(ut))
                {
                    _userTypesDynamic.Add(ut);
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Returns true whenever overriding is allowed and the list is not null, even if some
        /// entries were null or empty and were skipped.
        /// </summary>
        public bool AddUserType(List<string> utList)
        {
            bool result = false;
            if (_usertypesAllowOverride && utList != null)
            {
                foreach (string ut in utList)
                {
                    AddUserType(ut);
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Removing a type that is not present still returns true.
        /// </summary>
        public bool RemoveUserType(string ut)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(ut) && _usertypesAllowOverride)
            {
                _userTypesDynamic.Remove(ut);
                result = true;
            }
            return result;
        }
        public bool RemoveUserType(List<string> utList)
        {
            bool result = false;
            if (_usertypesAllowOverride && utList != null)
            {
                foreach (string ut in utList)
                {
                    RemoveUserType(ut);
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Not gated by allowOverride.
        /// </summary>
        public void ClearAllUserTypes()
        {
            _userTypesDynamic.Clear();
        }

        public UsertypeMethod   usertypeMethod
        {
            get
            {
                return _userTypesMethod;
            }
        }

        /// <summary>
        /// When overriding is off, this returns false and keeps the current method. The next
        /// manifest refresh sets the method again from qa/usertypes/method either way.
        /// </summary>
        public bool SetUserTypeMethod(UsertypeMethod type)
        {
            bool    result  = true;
            if (_usertypesAllowOverride)
            {
                _userTypesMethod    = type;
            }
            else
            {
                result          = false;
            }
            return                  result;
        }
    }
}
