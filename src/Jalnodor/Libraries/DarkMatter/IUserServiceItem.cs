/*
 * One user setting: its title, initial value, game config, reset and string form.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    public interface IUserServiceItem
    {
        string title { get; }
        object initValue { get; }
        object gameConfig { get; }

        void setToInitValue();
        string valueToString();
    }
}
