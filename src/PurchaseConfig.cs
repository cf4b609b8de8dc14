using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.InAppPurchaser.Data;

/// <summary>
/// The in-app products from the manifest, keyed by the iap id that store items name.
/// </summary>
[Manifest]
[DontSave]
public class PurchaseConfig : IGlobalData
{
	public Dictionary<string, Product> InAppBundles = new Dictionary<string, Product>();
}
