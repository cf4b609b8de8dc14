/*
 * Item kinds, named bank and storage_data exactly as written.
 */
namespace Jalnodor.Libraries.DarkMatter
{
	public enum ItemType
	{
		bank,
		storage_data

	}
}
