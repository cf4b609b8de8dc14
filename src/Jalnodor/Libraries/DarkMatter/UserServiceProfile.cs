using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using BestHTTP;
using RSG;

namespace Jalnodor.Libraries.DarkMatter {
    /// <summary>
    /// One user's data: currency balances in bankData (one int per key) and stored records in
    /// storageData (one dictionary per key). Each is loaded from and saved to the server one item
    /// type at a time.
    /// </summary>
    public class UserServiceProfile {

        // Contains what should be a list of every bank.key that exist in the model.
        private Dictionary<string, UserServiceItemBank>                    bankData;
        /// <summary>
        /// Keyed by storage key. Each key has its own URL and its own request.
        /// </summary>
        private Dictionary<string, UserServiceItemStorage>                 storageData;

        private INetworkManager                                        _networkManager;
        private IGameService                                           _gameService;



        /*
         * Constructor(s)
        */
        /// <summary>
        /// Creates an empty Profile with a user id that is marked as invalid and dirty
        /// to indicate that it has no valid data.
        /// </summary>
        public UserServiceProfile()
        {
            // An empty id makes loadUserProfile and saveUserProfile reject.
            this.userId = string.Empty;
            bankData = new Dictionary<string, UserServiceItemBank>();
            storageData = new Dictionary<string, UserServiceItemStorage>();

            // Default singletons. The other constructors replace them, except when the data
            // constructor bails out early.
            this._networkManager = NetworkManager.Instance;
            this._gameService = GameService.Instance;

            // True means the local data has not come from the server.
            this.requiresSync = true;
        }

        /// <summary>
        /// Creates an empty profile with a valid user id.
        /// </summary>
        public UserServiceProfile(string userId, INetworkManager networkManager, IGameService gameService) : this()
        {
            this._networkManager    = networkManager;
            this._gameService       = gameService;
            this.userId             = userId;
        }

        /// <summary>
        /// Creates a profile from a serialized data model
        /// </summary>
        public UserServiceProfile(Dictionary<string, object> data, INetworkManager networkManager, IGameService gameService) : this()
        {
            // Null data or a missing userId leaves the defaults from this(): empty id, singleton
            // services and requiresSync true.
            if(data == null || !data.ContainsKey(ManifestKeys.userId.ToString()))
            {
                // Bad data, just bail out
                return;
            }

            // `as String` gives null when the stored value is not a string. That null then fails
            // the later IsNullOrEmpty checks.
            this.userId = data[ManifestKeys.userId.ToString()] as String;
            this._networkManager = networkManager;
            this._gameService = gameService;

            // Only this constructor clears the flag.
            this.requiresSync = false;
        }

        /*
         * Properties
        */
        public string userId
        {
            // Set only by the constructors.
            get; private set;
        }

        public bool requiresSync {
            get; private set;
        }

        /*
         * Inventory Bank API
         */

        /// <summary>
        /// Determines if a bank item is a valid bank key or not
        /// </summary>
        /// <returns>Whether or not the key is valid</returns>
        public bool isValidBankKey(string key)
        {
            // Keys exist only after setToInitialValues or a server load has filled bankData.
            return bankData.ContainsKey(key);
        }

        /// <summary>
        /// All inventory items that are integer types (or could be coerced into an integer type)
        /// will be referred to as a bank object. This method provides access to that integer object.
        /// </summary>
        /// <param name="key">The inventory key name</param>
        /// <returns>Whether or not in the manifest the condition is true</returns>
        public UserServiceItemBank getBankObject(string key)
        {
            // An unknown key logs an error and still looks up the config with a value of 0.
            int iValue = getBankValue(key);

            return UserServiceDataModel.Instance.getItemConfig(ItemType.bank, key, iValue) as UserServiceItemBank;
        }

        public int getBankValue(string key)
        {
            // Returned for unknown keys, alongside a logged INVALID_TYPE_ID.
            int value = 0;

            if(bankData.ContainsKey(key))
            {
                value = bankData[key].getValue();
            }
            else
            {
                DarkMatter.Instance.LogDarkMatterError(UserServiceAnalyticsKeys.NAME_INV_GET, UserServiceErrorCode.INVALID_TYPE_ID.ToString(), UserServiceAnalyticsKeys.CATEGORY_TYPE_BANK, key);
            }

            return value;
        }

        public void setBankValue(string key, int quantity)
        {
            // Unknown keys are logged and dropped, never added. New bank keys only come from
            // config or a server reply.
            if(bankData.ContainsKey(key))
            {
                bankData[key].setValue(quantity);
            }
            else
            {
                DarkMatter.Instance.LogDarkMatterError(UserServiceAnalyticsKeys.NAME_INV_SET, UserServiceErrorCode.INVALID_TYPE_ID.ToString(), UserServiceAnalyticsKeys.CATEGORY_TYPE_BANK, key);
            }
        }

        /*
         * Inventory Storage API
         */

        /// <summary>
        /// Determines if a storage item is a valid storage key or not
        /// </summary>
        /// <returns>Whether or not the key is valid</returns>
        public bool isValidStorageKey(string key)
        {
            return storageData.ContainsKey(key);
        }

        /// <summary>
        /// All inventory items that are key type (or could be coerced into an key type)
        /// will be referred to as a account object. This method provides access to that key object.
        /// </summary>
        /// <param name="key">The inventory key name</param>
        /// <returns>Whether or not in the manifest the condition is true</returns>
        public UserServiceItemStorage getStorage(string key)
        {
            // A null value for an unknown key is passed on to getItemConfig unchanged.
            Dictionary<string, object> kvpValue = getStorageValue(key);

            return UserServiceDataModel.Instance.getItemConfig(ItemType.storage_data, key, kvpValue) as UserServiceItemStorage;
        }

        public Dictionary<string, object> getStorageValue(string key)
        {
            if(storageData.ContainsKey(key))
            {
                return storageData[key].getValue();
            }
            else
            {
                DarkMatter.Instance.LogDarkMatterError(UserServiceAnalyticsKeys.NAME_INV_GET, UserServiceErrorCode.INVALID_TYPE_ID.ToString(), UserServiceAnalyticsKeys.CATEGORY_TYPE_STORAGE, key);
                            
                // Null means the key is unknown; callers must check before use.
                return null;
            }
        }

        public object getStorageValue(string key, string subKey)
        {
            Dictionary<string, object> record = getStorageValue(key);
                        
            // An unknown key and a missing subKey both end here: logged, then null.
            if(record != null && record.ContainsKey(subKey))
            {
                return record[subKey];
            }

            // Log id joins key and subKey with no separator. For example, "items" and "sword" give
            // "itemssword"; a null or empty subKey shows as "NULL".
            string sk = key + ( (!string.IsNullOrEmpty(subKey) ) ? subKey : "NULL" );
            DarkMatter.Instance.LogDarkMatterError(UserServiceAnalyticsKeys.NAME_INV_GET, UserServiceErrorCode.INVALID_TYPE_ID.ToString(), UserServiceAnalyticsKeys.CATEGORY_TYPE_STORAGE, sk);

            return null;
        }

        public void setStorage(string key, Dictionary<string, object> data)
        {
            // Unknown keys are ignored without logging, unlike setBankValue.
            if(storageData.ContainsKey(key))
            {
                storageData[key].setValue(data);
            }
        }

        /*
         * Remote Data Load/Save Methods
         */


        /* Loading */
        ////////////////////////////////
        
        public IPromise<UserServiceProfile> loadUserProfile(string fetchQueuetId, bool stopOnFail)
        {
            // Validate that we're able to perform this request
            if(!UserServiceDataModel.Instance.initialized)
            {
                return Promise<UserServiceProfile>.Rejected(
                    DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString())
                );
            }

            // fetchConfig maps a fetch queue id to the ordered list of item keys to load.
            if(UserServiceDataModel.Instance.fetchConfig.ContainsKey(fetchQueuetId))
            {        
                return loadUserProfile(UserServiceDataModel.Instance.fetchConfig[fetchQueuetId], stopOnFail);
            }            

            return Promise<UserServiceProfile>.Rejected(
                DarkMatterErrorService.Instance.error(UserServiceErrorCode.FETCH_ID_NOT_IN_MANIFEST.ToString())
            );
        }


        /// <summary>
        /// Loads the local user profile from the server, given a queue of data types to load.
        /// </summary>
        /// <param name="queue">A List string of data model types. These types must have the same strings as the data model
        ///     inventory types also represented as strings.</param>
        /// <returns>A promise that must be resolved during the user service manager's initialize method. If the promise is rejected
        ///     then the user service fails to initialize properly, preventing further calls to the remote server.</returns>
        public IPromise<UserServiceProfile> loadUserProfile(List<string> queue, bool stopOnFail)
        {
            // Checked before the queue, so a missing id is reported even when the queue is also
            // empty.
            if(string.IsNullOrEmpty(this.userId))
            {
                return Promise<UserServiceProfile>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.INVALID_USER_ID.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_GET, string.Empty, string.Empty)
                );
            }

            if(queue == null || queue.Count == 0)
            {
                return Promise<UserServiceProfile>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.FETCH_QUEUE_INVALID.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_GET, this.userId, string.Empty)
                );
            }

            Promise<UserServiceProfile> loadUserPromise = new Promise<UserServiceProfile>();

            // Select is lazy and only wraps each key in a factory. Promise.Sequence then runs the
            // loads one at a time and stops at the first rejection.
            var items = queue.Select(
                item => loadSequenceable(item)
            );

            IPromise seq = Promise.Sequence(items);
            seq.Catch(error => {
                loadUserPromise.Reject(error);
            })
            .Done(() => {
                // Resolves with this same profile, updated in place.
                loadUserPromise.Resolve(this);
            });

            return loadUserPromise;
        }

        /// <summary>
        /// Deferred so no request starts until the sequence reaches this key.
        /// </summary>
        private Func<IPromise> loadSequenceable(string key)
        {
            return () => load(key);
        }

        public IPromise load(string key)
        {
            Promise loadPromise = new Promise();

            // The data model must map the key to an ItemType; otherwise this rejects without any
            // request.
            ItemType? type = UserServiceDataModel.Instance.getItemTypeForKey(key);

            if(!type.HasValue)
            {
                loadPromise.Reject(DarkMatterErrorService.Instance.error(UserServiceErrorCode.UNSUPPORTED_TYPE.ToString()));
                return loadPromise;
            }

            // Build the request
            string url = typeUrl(type.Value, key);

            // The token is read from UserService when the request is built, so it must be set
            // before loading.
            Dictionary<string, object> queryParams = new Dictionary<string, object>();
            queryParams.Add(UserServiceHeaderKeys.USER_TOKEN, UserService.Instance.userToken);

            GameServiceRequest request = new GameServiceRequest(HTTPMethods.Get, url, queryParams, true, _networkManager, _gameService);
            request.send()
                .Catch(error => { loadPromise.Reject(error); })
                .Done(rsp => {

                    // Accepted only when success is true and the reply has a field named after the
                    // item type, such as "bank" or "storage_data".
                    if(rsp.data != null)
                    {
                        if( rsp.data.ContainsKey(RequestKeys.success.ToString()) && (bool)rsp.data[RequestKeys.success.ToString()])
                        {
                            if(rsp.data.ContainsKey(type.Value.ToString()))
                            {
                                Dictionary<string, object> data = null;

                                // A null field still resolves, but loadFromData then leaves the
                                // profile unchanged.
                                if(rsp.data[type.ToString()] != null)
                                {
                                    data = rsp.data[type.ToString()].Make<Dictionary<string, object>>();
                                }

                                loadFromData(type.Value, key, data);
                                loadPromise.Resolve();
                                return;
                            }
                        }
                    }

                    // Every other reply, including success false, rejects.
                    loadPromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.PROFILE_SAVE_INVALID_SERVER_RESPONSE.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_GET, userId, key));
                });

            return loadPromise;
        }

        /// <summary>
        /// Loads multiple fetch keys into the profile given by the server data structure.
        /// </summary>
        /// <param name="data">The retrieved dictionary that contains all the different data
        /// bank types that need to be updated</param>
        public void loadFromDataMulti(Dictionary<string, object> data)
        {
            if(data != null)
            {
                // Each reply key must be an ItemType name, matched case-insensitively; otherwise
                // Enum.Parse throws. Storage records are keyed by their own keys under
                // "storage_data", and each is stored under its key.
                foreach(KeyValuePair<string, object> kvp in data)
                {
                    ItemType c = (ItemType)Enum.Parse(typeof(ItemType), kvp.Key, true);
                    Dictionary<string, object> value = kvp.Value as Dictionary<string, object>;
                    if(c == ItemType.storage_data && value != null)
                    {
                        foreach(KeyValuePair<string, object> record in value)
                        {
                            loadFromData(c, record.Key, record.Value as Dictionary<string, object>);
                        }
                    }
                    else
                    {
                        loadFromData(c, kvp.Key, value);
                    }
                }
            }
        }

        public bool loadFromData(ItemType type, string key, Dictionary<string, object> data)
        {
            bool success = false;

            if(data != null)
            {
                switch(type)
                {
                    case ItemType.bank:
                        // Bank replies merge: each returned balance overwrites or adds its key,
                        // and absent keys keep their value. Convert.ToInt32 rounds to even (2.5
                        // gives 2) and throws on values past int range.
                        foreach(KeyValuePair<string, object> kvp in data)
                        {
                            bankData[kvp.Key] = new UserServiceItemBank(System.Convert.ToInt32(kvp.Value));
                            // An empty bank dictionary therefore returns false.
                            success = true;
                        }
                        break;

                    case ItemType.storage_data:
                        Dictionary<string, object> storedData = data as Dictionary<string, object>;
                        // Replaces the whole record under key, even with an empty dictionary.
                        storageData[key] = new UserServiceItemStorage(storedData);
                        success = true;
                        break;

                    default:
                        break;
                }
            }

            // False for null data or an unsupported type.
            return success;
        }


        /* Saving */
        ///////////////////////////
        public IPromise<Response> saveUserProfile(string fetchQueuetId, bool stopOnFail)
        {
            // Validate that we're able to perform this request
            if(!UserServiceDataModel.Instance.initialized)
            {
                return Promise<Response>.Rejected(
                    DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString())
                );
            }

            if(UserServiceDataModel.Instance.fetchConfig.ContainsKey(fetchQueuetId))
            {        
                return saveUserProfile(UserServiceDataModel.Instance.fetchConfig[fetchQueuetId], stopOnFail);
            }            

            // Unlike load, an unknown fetch id here is reported as INVALID_FETCH_ID with an
            // analytics event.
            return Promise<Response>.Rejected(
                DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.INVALID_FETCH_ID.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_SET, this.userId, string.Empty)
            );
        }

        /// <summary>
        /// A method to the server connection flow
        /// </summary>
        /// <param name="queue"> A List<string> queue of inventory keys to request from the server to update
        /// a remote users inventory.</param>
        public IPromise<Response> saveUserProfile(List<string> queue, bool stopOnFail)
        {
            // A missing id, null queue or empty queue are all reported as
            // SAVE_USER_PROFILE_FAILED.
            if(string.IsNullOrEmpty(this.userId) || queue == null || queue.Count == 0)
            {
                return Promise<Response>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.SAVE_USER_PROFILE_FAILED.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_SET, this.userId, string.Empty)
                );
            }
            
            Promise<Response> savePromise = new Promise<Response>();

            // Same sequencing as loading: saves run one at a time, and the first failure stops the
            // remaining keys from being sent.
            var items = queue.Select(
                item => saveSequenceable(item)
            );

            IPromise seq = Promise.Sequence(items);
            seq.Catch(error => {
                savePromise.Reject(error);
            })
            .Done(() => {
                // Each save has already applied the server's values, so the result carries no
                // data.
                savePromise.Resolve(new Response());
            });

            return savePromise;
        }

        private Func<IPromise> saveSequenceable(string key)
        {
            return () => save(key);
        }

        /// <summary>
        /// Saves a single inventory item to the server.
        /// </summary>
        /// <param name="key">The fetch key or inventory key to save.</param>
        /// <returns>A promise that must be resolved to continue saving.</returns>
        public IPromise save(string key)
        {
            Promise savePromise = new Promise();

            ItemType? type = UserServiceDataModel.Instance.getItemTypeForKey(key);

            if(!type.HasValue)
            {
                savePromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.UNSUPPORTED_TYPE.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_SET, this.userId, key));
                return savePromise;
            }

            // Create data to save
            Dictionary<string, object> bodyData = getSaveBodyForType(type.Value, key);

            // Null when bankData is empty or the storage key is unknown. Both reject as
            // UNSUPPORTED_TYPE without sending a request.
            if(bodyData == null)
            {
                savePromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.UNSUPPORTED_TYPE.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_SET, this.userId, key));
                return savePromise;
            }

            // Add the headers that are common across requests
            bodyData.Add(UserServiceHeaderKeys.USER_TOKEN, UserService.Instance.userToken);

            // After determining the data type, build the url for the request
            string url = typeUrl(type.Value, key);
            
            // Begin the request
            GameServiceRequest request = new GameServiceRequest(HTTPMethods.Post, url, bodyData, true, _networkManager, _gameService);
            request.send()
                .Catch(error => { savePromise.Reject(error); })
                .Done(rsp => {
                    
                    if(rsp.data != null)
                    {
                        if( rsp.data.ContainsKey(RequestKeys.success.ToString()) && (bool)rsp.data[RequestKeys.success.ToString()])
                        {
                            if(rsp.data.ContainsKey(type.Value.ToString()))
                            {
                                // The server's echoed values are applied back, so local data
                                // matches what was stored.
                                Dictionary<string, object> data = rsp.data[type.Value.ToString()].Make<Dictionary<string, object>>();

                                loadFromData(type.Value, key, data);
                                savePromise.Resolve();
                                return;
                            }
                        }
                    }

                    savePromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.PROFILE_SAVE_INVALID_SERVER_RESPONSE.ToString(), UserServiceAnalyticsKeys.NAME_PROFILE_SET, userId, key));
                });

            return savePromise;
        }

        /// <summary>
        /// Retrieves the save body content format, depending on the inventory type.
        /// </summary>
        /// <param name="key">The requested inventory key passed to the server.</param>
        /// <returns>A dictionary that represents the body of the request to be passed to the server.</returns>
        private Dictionary<string, object> getSaveBodyForType(ItemType type, string key)
        {
            switch(type)
            {
                case ItemType.bank:

                    // Any bank key sends every balance, not just changed ones, and the key
                    // argument is unused. For example, coins 10 and gems 2 send {"changes":
                    // {coins: 10, gems: 2}}.
                    Dictionary<string, int> bankChanges = new Dictionary<string, int>();
                    foreach(KeyValuePair<string, UserServiceItemBank> kp in bankData)
                    {
                        bankChanges.Add(kp.Key, kp.Value.getValue());
                    }

                    if(bankChanges.Count > 0)
                    {
                        Dictionary<string, object> bodyData = new Dictionary<string, object>
                            {
                                { RequestKeys.changes.ToString(), bankChanges }
                            };

                        return bodyData;
                    }
                    break;

                case ItemType.storage_data:

                    // Only the single record under key is sent.
                    if(storageData.ContainsKey(key))
                    {
                        Dictionary<string, object> bodyData = new Dictionary<string, object>
                        {
                            { RequestKeys.storage_data.ToString(), storageData[key].getValue() }
                        };

                        return bodyData;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Sets the user profile to the initial values set within the manifest.
        /// </summary>
        public IPromise<Response> setToInitialValues()
        {
            // Replaces both maps outright, dropping any loaded keys that are not in the config.
            bankData = new Dictionary<string, UserServiceItemBank>();
            foreach(KeyValuePair<string, UserServiceItemBank> kvp in UserServiceDataModel.Instance.bankConfig)
            {
                bankData.Add(kvp.Key, new UserServiceItemBank(kvp.Value, true));
            }
            
            storageData = new Dictionary<string, UserServiceItemStorage>();
            foreach(KeyValuePair<string, UserServiceItemStorage> kvp in UserServiceDataModel.Instance.storageConfig)
            {
                storageData.Add(kvp.Key, new UserServiceItemStorage(kvp.Value, true));
            }

            // Save it
            List<string> queue = new List<string>();
            // "bank" appears once because one bank save sends every balance. Storage keys follow;
            // this order is the request order.
            queue.Add(ItemType.bank.ToString());
            queue.AddRange(storageData.Keys);

            return saveUserProfile(queue, false);
        }



        ////////////////////////////////////////////////
        // V1 Logic

        private string typeUrl(ItemType type, string key)
        {
            // Relative paths, and key is only used for storage. For example, user "u1" with key
            // "inv" gives "/users/u1/storage/inv".
            switch(type)
            {
                case ItemType.bank:
                    return "/users/" + this.userId + "/bank";

                case ItemType.storage_data:
                    return "/users/"+ this.userId + "/storage/" + key;

                default:
                    // Empty path for any other type.
                    return string.Empty;
            }
        }

    }
}
