namespace BestHTTP.Forms
{
    /// <summary>
    /// Specifies the format of the form when sent to the server.
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// The library decides the format based on the fields added to the collection.
        /// </summary>
        Automatic,

        /// <summary>
        /// application/x-www-urlencoded format
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// multipart/form-data format
        /// </summary>
        Multipart,

        /// <summary>
        /// The library automatically decides the serialization format according to the project's build platform and target.
        /// If the projects built using the .NET profile or the target platform is WebGL then UnityForm will be used, in any other case
        /// - WebGL, Windows Phone 8 - Multipart when uploading files, otherwise the cross-platform UrlEncoded format will be used in the rest of the platforms.
        /// </summary>
        Unity
    }
}
