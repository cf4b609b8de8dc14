/*
 * Describes the store's tabs, items and timed sale events, and works out which store item a
 * purchase or item id refers to. Sale windows are kept as text and parsed on every access.
 * GetSaleAvaliable picks the sale whose window contains the current UTC time from TimeSystem. IAP
 * lookups first check that sale's price overrides, so during a sale an IAP id can map to a
 * different store item than the one that normally carries it.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using LanvaTia.App.Core.Data;
using UnityEngine;
using LanvaTia.GameKit.Chronos;
using System.Globalization;

namespace LanvaTia.GameKit.Store
{
    [Manifest]
    [DontSave]
    public class StoreConfig : IGlobalData
    {
        public Visual visual = new Visual();
        public List<Tab> tabs = new List<Tab>();
        public List<StoreItem> items = new List<StoreItem>();
        public List<SaleEvent> sales = new List<SaleEvent>();

        public StoreItem GetStoreItem(string id)
        {
            return items.FirstOrDefault(i => string.CompareOrdinal(i.id, id) == 0);
        }

        /// <summary>
        /// Returns the first sale in list order whose window strictly contains date, so a date
        /// equal to StartTime or EndTime does not match and overlapping sales resolve to the
        /// earlier entry. An unparseable endTime becomes DateTime.MinValue, which makes that sale
        /// never match. An unparseable startTime leaves the sale open from the start.
        /// </summary>
        public SaleEvent GetSale(DateTime date)
        {
            return sales.FirstOrDefault(s => s.StartTime < date && date < s.EndTime);
        }

        public StoreItem GetStoreItemByIAP(string iapId)
        {
            return GetStoreItemByIAP(iapId, GetSaleAvaliable());
        }

        /// <summary>
        /// A price override in the given sale wins, and its storeItemId is looked up instead,
        /// giving null if no item has that id. Otherwise the item whose own iapId matches is
        /// returned, or null.
        /// </summary>
        public StoreItem GetStoreItemByIAP(string iapId, SaleEvent sale)
        {
            if (sale != null)
            {
                PriceSale ps = sale.GetPriceSaleByIAP(iapId);
                if (ps != null) return GetStoreItem(ps.storeItemId);
            }
            return items.FirstOrDefault(i => string.CompareOrdinal(i.iapId, iapId) == 0);
        }

        public SaleEvent GetSaleAvaliable()
        {
            return GetSale(TimeSystem.UtcNow);
        }

        /// <summary>
        /// True only while a sale is active and that sale lists a price override for this item. A
        /// quantity scale alone does not count.
        /// </summary>
        public bool IsSale(string storeItemId)
        {
            SaleEvent avaliable = GetSaleAvaliable();
            if (avaliable != null && avaliable.GetPriceSale(storeItemId) != null) return true;
            return false;
        }

        public enum TabType
        {
            Grid, Reel
        }

        public class Tab
        {
            [ManifestId]
            public string name;
            public TabType type;
            public int order;
            public bool isShow;
            public List<ItemOfTab> items;
        }

        public class ItemOfTab
        {
            [ManifestId, ManifestReferenceId(new string[] { "StoreConfig", "items", "id" })]
            public string storeItemId;
            public int order;
            public int starLevel;
            [ManifestId]
            public bool isBackup;
        }

        public class WatchAdConfig
        {
            public bool enable;
            [ManifestReferenceId(new string[] { "GameRewardConfig", "bundles", "bundleId" })]
            public string rewardBundle;
            public string spriteIcon;
        }

        public class SaleEvent
        {
            [ManifestId]
            public string name;
            public string startTime;
            public string endTime;
            public List<PriceSale> priceSales = new List<PriceSale>();
            public List<QuantityScale> quantityScales = new List<QuantityScale>();

            /// <summary>
            /// Parsed from text on every read, with Convert's fallback for bad input.
            /// </summary>
            public DateTime StartTime { get { return Convert(startTime); } }
            public DateTime EndTime { get { return Convert(endTime); } }

            public PriceSale GetPriceSale(string storeItemId)
            {
                return priceSales.FirstOrDefault(p => string.CompareOrdinal(p.storeItemId, storeItemId) == 0);
            }
            public PriceSale GetPriceSaleByIAP(string iapId)
            {
                return priceSales.FirstOrDefault(p => string.CompareOrdinal(p.iapId, iapId) == 0);
            }

            public QuantityScale GetQuantitySale(string storeItemId)
            {
                return quantityScales.FirstOrDefault(q => string.CompareOrdinal(q.storeItemId, storeItemId) == 0);
            }

            /// <summary>
            /// Parses with French culture rules, so a numeric date is read day before month. Null,
            /// empty or unparseable text yields DateTime.MinValue instead of throwing.
            /// </summary>
            public static DateTime Convert(string datetime)
            {
                IFormatProvider culture = new CultureInfo("fr-FR", true);
                if (!string.IsNullOrEmpty(datetime))
                {
                    try
                    {
                        return DateTime.Parse(datetime, culture);
                    }
                    catch (Exception) {}
                }
                return DateTime.MinValue;
            }
        }

        public class PriceSale
        {
            [ManifestId]
            public string storeItemId;
            public string iapId;
            public ItemCost itemCost;
        }
        public class QuantityScale
        {
            [ManifestId]
            public string storeItemId;
            public float quantity;
        }

        public class Visual
        {
            public HSLColor tabColor;
            public string outlineColor;

            public Visual()
            {
                // Hue 0 with full saturation and full lightness, which in HSL is white.
                tabColor = new HSLColor() { h = 0, s = 1, l = 1 };
                outlineColor = "#492c8e";
            }

            /// <summary>
            /// Falls back to the same purple as the default outlineColor, 73/44/142, when the
            /// stored text is not a valid HTML colour string.
            /// </summary>
            public Color GetOutlineColor()
            {
                Color color = new Color32(73, 44, 142, 255);
                if (ColorUtility.TryParseHtmlString(outlineColor, out color))
                {
                    return color;
                }
                return new Color32(73, 44, 142, 255);
            }
        }
        public class HSLColor
        {
            public float h;
            public float s;
            public float l;
        }
    }
}
