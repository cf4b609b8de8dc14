using UnityEngine;
using UnityEngine.Events;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Extension methods to default object to allow 
    /// types like dictionary and list to be null.
    /// </summary>
    public static class ManifestExtension
    {
        /// <summary>
        /// Retrieves the configuration object value.
        /// </summary>
        /// <returns>The object value.</returns>
        /// <typeparam name="T">The value type to retrieve.</typeparam>
        public static T GetValue<T>(this Manifest manifest)
        {
            // The manifest key is the short type name, so BootstrapConfig is read from key
            // "BootstrapConfig".
            return manifest.GetValue<T>(default(T), typeof(T).Name);
        }
    }
}
