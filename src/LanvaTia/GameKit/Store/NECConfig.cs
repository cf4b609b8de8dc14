using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Store
{
    /// <summary>
    /// What the not-enough-currency dialog offers: for each currency, the store items that give it.
    /// </summary>
    [Manifest]
    [DontSave]
    public class NECConfig : IGlobalData
    {
        public List<NECItem> items = new List<NECItem>();

        /// <summary>
        /// Null when the currency has no entry.
        /// </summary>
        public NECItem GetNEC(string currencyId)
        {
            return items.FirstOrDefault(i => string.CompareOrdinal(i.currencyId, currencyId) == 0);
        }
    }

    public class NECItem
    {
        public string currencyId;
        public List<string> storeItems = new List<string>();
    }
}
