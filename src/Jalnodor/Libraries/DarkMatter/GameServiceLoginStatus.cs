namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Status of login.
    /// This is needed by UserService and PushService
    /// </summary>
    public enum GameServiceLoginStatus
    {
        /// <summary>
        /// Uninitialized is 0, so a fresh status means nobody is logged in.
        /// </summary>
        Uninitialized,
        Guest,
        Facebook
    }
}
