using System.Collections.Generic;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// A storage item: one record of named values, with its title, starting record and game config
    /// from the manifest's userService.storageConfig.
    /// </summary>
    public class UserServiceItemStorage : IUserServiceItem
    {
        private Dictionary<string, object> _value;

        public string title { get; private set; }
        public object initValue { get; private set; }
        public object gameConfig { get; private set; }

        /// <summary>
        /// A record as the server sends it, with no config.
        /// </summary>
        public UserServiceItemStorage(Dictionary<string, object> value)
        {
            _value = value;
        }

        public UserServiceItemStorage(string title, Dictionary<string, object> initValue, object gameConfig)
        {
            this.title = title;
            this.initValue = initValue;
            this.gameConfig = gameConfig;
            setToInitValue();
        }

        /// <summary>
        /// Copies the config of source; the record is a copy of source's own, or of its initValue
        /// when resetToInitValue is set.
        /// </summary>
        public UserServiceItemStorage(UserServiceItemStorage source, bool resetToInitValue)
        {
            title = source.title;
            initValue = source.initValue;
            gameConfig = source.gameConfig;
            _value = source._value != null ? new Dictionary<string, object>(source._value) : null;

            if (resetToInitValue)
            {
                setToInitValue();
            }
        }

        public Dictionary<string, object> getValue()
        {
            return _value;
        }

        public void setValue(Dictionary<string, object> value)
        {
            _value = value;
        }

        public void setToInitValue()
        {
            var init = initValue as Dictionary<string, object>;
            _value = init != null ? new Dictionary<string, object>(init) : new Dictionary<string, object>();
        }

        public string valueToString()
        {
            return JSON.Dump(_value);
        }
    }
}
