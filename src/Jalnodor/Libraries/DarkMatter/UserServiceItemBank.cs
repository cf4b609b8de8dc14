namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// A bank item: one integer balance, with its title, starting value and game config from the
    /// manifest's userService.bankConfig.
    /// </summary>
    public class UserServiceItemBank : IUserServiceItem
    {
        private int _value;

        public string title { get; private set; }
        public object initValue { get; private set; }
        public object gameConfig { get; private set; }

        /// <summary>
        /// A balance as the server sends it, with no config.
        /// </summary>
        public UserServiceItemBank(int value)
        {
            _value = value;
        }

        public UserServiceItemBank(string title, int initValue, object gameConfig)
        {
            this.title = title;
            this.initValue = initValue;
            this.gameConfig = gameConfig;
            _value = initValue;
        }

        /// <summary>
        /// Copies the config of source; the value is source's own, or its initValue when
        /// resetToInitValue is set.
        /// </summary>
        public UserServiceItemBank(UserServiceItemBank source, bool resetToInitValue)
        {
            title = source.title;
            initValue = source.initValue;
            gameConfig = source.gameConfig;
            _value = source._value;

            if (resetToInitValue)
            {
                setToInitValue();
            }
        }

        public int getValue()
        {
            return _value;
        }

        public void setValue(int value)
        {
            _value = value;
        }

        public void setToInitValue()
        {
            _value = initValue != null ? (int)initValue : 0;
        }

        public string valueToString()
        {
            return _value.ToString();
        }
    }
}
