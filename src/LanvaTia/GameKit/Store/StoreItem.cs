/*
 * Defines one store entry and the in-game item cost used when it is paid for with items. Field
 * attributes tie each field to localisation keys, a sprite folder, or ids in other config tables.
 * They also link iapId to the MONEY cost type and itemCost to the ITEM cost type.
 */
namespace LanvaTia.GameKit.Store
{
    using LanvaTia.App.Core.Data;

    public class StoreItem
    {
        public enum PurchaseType
        {
            ONE_TIME_PURCHASE, ONE_TIME_PURCHASE_PERSISTANT, REPEAT_PURCHASE
        }
        public enum CellType
        {
            CELL_TYPE_A, CELL_TYPE_B, CELL_TYPE_C, CELL_PREFAB, REEL_TYPE_A, REEL_TYPE_B
        }
        public enum CostType
        {
            MONEY, WATCH_AD, ITEM
        }

        [ManifestId]
        public string id;
        [ManifestLocalizeKey("Store_Context", true)]
        public string name;
        [ManifestLocalizeKey("Store_Context", true)]
        public string description;
        [ManifestResource("Hearts/Assets/Store_Dialog/Store_Dialog_Normal/Sprites/Backgrounds", "png", true)]
        public string background;
        [ManifestLocalizeKey("Store_Context", true)]
        public string mostPopularTag;
        [ManifestLocalizeKey("Store_Context", true)]
        public string bestDealTag;
        [ManifestReferenceId(new string[] { "GameRewardConfig", "bundles", "bundleId" })]
        public string rewardBundle;
        public PurchaseType purchaseType;
        [ManifestId]
        public CellType cellType;
        [ManifestId]
        public CostType costType;
        [ManifestEnable("costType", "MONEY")]
        public string iapId;
        [ManifestEnable("costType", "ITEM")]
        public ItemCost itemCost;

        /// <summary>
        /// The flag is set only while the matching tag key is non-empty, so clearing the tag turns
        /// the flag off.
        /// </summary>
        public bool mostPopular { get { return !string.IsNullOrEmpty(mostPopularTag); } }
    	public bool bestDeal { get { return !string.IsNullOrEmpty(bestDealTag);  } }
    }

    public class ItemCost
    {
        [ManifestId, ManifestReferenceId(false, new string[] { "VirtualGoodsConfig", "virtualGoods", "itemId" })]
        public string itemId = "Gem";
        [ManifestId]
        public float quantity;
    }
}
