/*
 * Holds one shared catalogue whose three lookups start empty and are replaced only by Initialize.
 * Initialize checks the service node and then the bank, storage and fetch sections in that order,
 * and rejects its promise with a distinct code at the first one that is missing. Once every check
 * passes, it builds template items from the manifest and marks itself initialized. After that,
 * getItemConfig copies a template and sets a value on it, and getItemTypeForKey tells the caller
 * which kind of item a key names.
 */
using System.Collections.Generic;
using RSG;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// The user-service catalogue read from the manifest's "userService" node: bank items
    /// (bankConfig), storage items (storageConfig) and the fetch queues (fetchConfig: a queue id to
    /// the ordered item keys loaded or saved together, "bank" standing for every bank item).
    /// Each item is {"_title", "_initValue", "_gameConfig"}.
    /// </summary>
    public class UserServiceDataModel
    {
        public const string BANK_CONFIG = "bankConfig";
        public const string STORAGE_CONFIG = "storageConfig";
        public const string FETCH_CONFIG = "fetchConfig";

        /// <summary>
        /// Made on first read of Instance; with the constructor private, every caller shares this
        /// one object.
        /// </summary>
        private static UserServiceDataModel _instance;

        public static UserServiceDataModel Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserServiceDataModel();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Stays false until Initialize passes every check; a call rejected by a check leaves this
        /// flag and all three lookups as they were.
        /// </summary>
        public bool initialized { get; private set; }

        public Dictionary<string, List<string>> fetchConfig { get; private set; }
        public Dictionary<string, UserServiceItemBank> bankConfig { get; private set; }
        public Dictionary<string, UserServiceItemStorage> storageConfig { get; private set; }

        /// <summary>
        /// Empty lookups let getItemConfig and getItemTypeForKey return null before Initialize
        /// instead of failing.
        /// </summary>
        private UserServiceDataModel()
        {
            fetchConfig = new Dictionary<string, List<string>>();
            bankConfig = new Dictionary<string, UserServiceItemBank>();
            storageConfig = new Dictionary<string, UserServiceItemStorage>();
        }

        public IPromise<Response> Initialize(IManifest manifest)
        {
            if (manifest == null || !manifest.hasManifest)
            {
                return Reject(UserServiceErrorCode.MANIFEST_ERROR);
            }

            // The userService node must be present as an object before any section under it is
            // read.
            if (manifest.GetValue<ProxyObject>(null, UserServiceManifestKeys.SERVICE) == null)
            {
                return Reject(UserServiceErrorCode.INITIALIZE_DATA_MODEL);
            }

            // The first missing section sets the error, so a manifest without storage and fetch is
            // rejected with INITIALIZE_DATA_MODEL_STORAGE.
            var bank = manifest.GetValue<Dictionary<string, ProxyObject>>(null, UserServiceManifestKeys.SERVICE, BANK_CONFIG);
            if (bank == null)
            {
                return Reject(UserServiceErrorCode.INITIALIZE_DATA_MODEL_BANK);
            }

            var storage = manifest.GetValue<Dictionary<string, ProxyObject>>(null, UserServiceManifestKeys.SERVICE, STORAGE_CONFIG);
            if (storage == null)
            {
                return Reject(UserServiceErrorCode.INITIALIZE_DATA_MODEL_STORAGE);
            }

            var fetch = manifest.GetValue<Dictionary<string, List<string>>>(null, UserServiceManifestKeys.SERVICE, FETCH_CONFIG);
            if (fetch == null)
            {
                return Reject(UserServiceErrorCode.INITIALIZE_DATA_MODEL_FETCH);
            }

            // New dictionaries, not cleared ones, so a second Initialize drops items the new
            // manifest no longer lists.
            bankConfig = new Dictionary<string, UserServiceItemBank>();
            foreach (var kvp in bank)
            {
                // A bank item missing _initValue gets 0 from Field, so its balance starts at 0.
                bankConfig.Add(kvp.Key, new UserServiceItemBank(Field<string>(kvp.Value, UserServiceManifestKeys.DATA_TITLE), Field<int>(kvp.Value, UserServiceManifestKeys.DATA_INITVALUE), Field<object>(kvp.Value, UserServiceManifestKeys.DATA_GAMECONFIG)));
            }

            storageConfig = new Dictionary<string, UserServiceItemStorage>();
            foreach (var kvp in storage)
            {
                // A storage item missing _initValue gets null, which its constructor turns into an
                // empty record.
                storageConfig.Add(kvp.Key, new UserServiceItemStorage(Field<string>(kvp.Value, UserServiceManifestKeys.DATA_TITLE), Field<Dictionary<string, object>>(kvp.Value, UserServiceManifestKeys.DATA_INITVALUE), Field<object>(kvp.Value, UserServiceManifestKeys.DATA_GAMECONFIG)));
            }

            // The queues are kept as read; their keys are not checked against the bank or storage
            // lookups.
            fetchConfig = fetch;
            initialized = true;

            return Promise<Response>.Resolved(new Response());
        }

        /// <summary>
        /// A new item carrying the config of key and the given value (an int for bank, a
        /// dictionary for storage); null for a key the config does not list.
        /// </summary>
        public object getItemConfig(ItemType type, string key, object value)
        {
            switch (type)
            {
                case ItemType.bank:
                    if (bankConfig.ContainsKey(key))
                    {
                        // The copy keeps the template's title, init value and game config, and its
                        // value is then overwritten. The cast needs a boxed int, so null or a
                        // boxed long throws.
                        var bankItem = new UserServiceItemBank(bankConfig[key], false);
                        bankItem.setValue((int)value);
                        return bankItem;
                    }
                    break;

                case ItemType.storage_data:
                    if (storageConfig.ContainsKey(key))
                    {
                        var storageItem = new UserServiceItemStorage(storageConfig[key], false);
                        // A value that is not a Dictionary<string, object> becomes null here, so
                        // the item holds no record.
                        storageItem.setValue(value as Dictionary<string, object>);
                        return storageItem;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// "bank" and every bank key are bank items, every storage key a storage item.
        /// </summary>
        public ItemType? getItemTypeForKey(string key)
        {
            // Bank is tested first, so a key listed in both sections resolves to bank.
            if (key == ItemType.bank.ToString() || bankConfig.ContainsKey(key))
            {
                return ItemType.bank;
            }

            if (storageConfig.ContainsKey(key))
            {
                return ItemType.storage_data;
            }

            return null;
        }

        private static IPromise<Response> Reject(UserServiceErrorCode code)
        {
            // The rejection carries the error code's enum name together with the init analytics
            // name.
            return Promise<Response>.Rejected(DarkMatterErrorService.Instance.errorWithEvent(code.ToString(), UserServiceAnalyticsKeys.NAME_INIT));
        }

        private static T Field<T>(ProxyObject item, string key)
        {
            Variant value;
            // A missing key or a null value gives default(T): 0 for int, null for string, object
            // or dictionary.
            return item.TryGetValue(key, out value) && value != null ? value.Make<T>() : default(T);
        }
    }
}
