/*
 * Names of manifest keys, such as bank, storage and fetch configuration.
 */
namespace Jalnodor.Libraries.DarkMatter
{
	public enum ManifestKeys
	{
		bankConfig,
		storageConfig,
		fetchConfig,
		userId,
		type
	}
}
