/*
 * Keeps the profile's purchase history: each store item bought, plus the IAP id of each money
 * purchase, which NumOfIAP counts with duplicates.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;

public class UserStore : IProfileData
{
    public List<string> itemsPurchased = new List<string>();
    public List<string> iapsPurchased = new List<string>();

    public int NumOfIAP
    {
        get { return iapsPurchased.Count; }
    }

    public void Purchased(string storeItem, string iapId)
    {
        itemsPurchased.Add(storeItem);
        // Empty IAP ids, which ad and item purchases pass, are not recorded.
        if (!string.IsNullOrEmpty(iapId))
        {
            iapsPurchased.Add(iapId);
        }
    }

    public bool AlreadyPurchased(string storeItem)
    {
        return itemsPurchased.Any(i => string.Compare(i, storeItem) == 0);
    }
}
