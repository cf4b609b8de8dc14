/// <summary>
/// String keys for the remove-ads inventory items, single and bundle.
/// </summary>
public static class InventoryDefineKey
{
	public const string KEY_REMOVE_ADS = "remove_advertise";
	public const string KEY_REMOVE_ADS_BUNDLE = "disable_ads_unlock";
}
