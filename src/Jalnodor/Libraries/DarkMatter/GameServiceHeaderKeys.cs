/*
 * Names of the HTTP headers used with the game service: signing and identity headers, plus device
 * and app details taken from Unity in generateHeadersForRequest.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    public class GameServiceHeaderKeys
    {
        public const string KEY = "mcs-key";
        public const string SIGNATURE = "mcs-signature";
        public const string TIMESTAMP = "mcs-timestamp";
        public const string BUILD_ID = "mcs-build-id";
        /// <summary>
        /// Read from the identify response and then sent on every request once known.
        /// </summary>
        public const string INSTALL_ID = "mcs-install-id";
        public const string NEW_INSTALL = "mcs-install-new";
        /// <summary>
        /// Returned by identify and sent back on authenticated POSTs, whose signature also includes
        /// it.
        /// </summary>
        public const string NONCE = "mcs-nonce";
        
        /// <summary>
        /// Filled from Unity's Application and SystemInfo values on every request.
        /// </summary>
        public const string DEVICE_PLATFORM = "X-Device-Platform";
        public const string DEVICE_MODEL = "X-Device-Model";
        public const string DEVICE_OS = "X-Device-OS";
        public const string APP_NAME = "X-App-Name";
        public const string APP_VERSION = "X-App-Version";
        public const string APP_BUILD_VERSION = "X-App-Build-Version";
    }
}
