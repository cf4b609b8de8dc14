namespace BestHTTP.Authentication
{
    /// <summary>
    /// Supported authentication methods.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown or unspoorted authentication method.
        /// </summary>
        Unknown,

        /// <summary>
        /// RFC 2617. Authentication with user credentials sent Base64 encoded. Not secure!
        /// </summary>
        Basic,

        /// <summary>
        /// RFC 2617. https://en.wikipedia.org/wiki/Digest_access_authentication
        /// </summary>
        Digest
    }
}
