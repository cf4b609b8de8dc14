/*
 * Global data holding cached store prices, each a store item id with a price string.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

public class IapCacheData : IGlobalData
{
	public List<StoreItemPrice> IapCacheListItem = new List<StoreItemPrice>();
}
public class StoreItemPrice
{
	public string storeItemId;
	public string price;
}
