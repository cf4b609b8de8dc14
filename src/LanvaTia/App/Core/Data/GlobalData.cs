/*
 * Holds a lazily filled cache of the app's configuration and saved-state objects, each requested
 * by type through GetData<T>. GetData maps the requested type to one private getter. That getter
 * returns the cached field if set, otherwise whatever GetPrototypeData supplies for that type,
 * otherwise a newly constructed default, and it stores the result so later requests get the same
 * instance. Four fields are marked Include, so TinyJSON encodes them and ClearDefaultData leaves
 * them alone; the other thirty-eight are excluded and nulled there, so they are fetched again on
 * the next request. SupportTypesForAOT needs no caller: it only names the generic decode
 * instantiations TinyJSON uses on ahead-of-time compiled platforms.
 */
using System;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine.Scripting;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.VirtualCurrency;
using Hearts.ScriptUtils;
using Adventures.Cutscene;
using Adventures.Cutscene.Config;
using Hearts;
using Hearts.Config;
using LanvaTia.App.InAppPurchaser.Data;
using Hearts.AI;

namespace LanvaTia.App.Core.Data
{
    /// <summary>
    /// Every cached object is handed out as IGlobalData and cast to the caller's type in GetData,
    /// so each type held here must implement IGlobalData. Each field holds at most one instance of
    /// its type.
    /// </summary>
    public class GlobalData : AbstractData<IGlobalData>
    {
        /// <summary>
        /// Fields marked Exclude are skipped when TinyJSON encodes this object, so they only carry
        /// data fetched or built during this run, and ClearDefaultData nulls each of them.
        /// </summary>
        [Exclude]
        private AdsConfig adsConfig;
        [Exclude]
        private AIData aIData;
        [Exclude]
        private AnimationConfig animationConfig;
        [Exclude]
        private AssetManagementData assetManagementData;
        [Exclude]
        private BackGroundData backGroundData;
        [Exclude]
        private BannerNotificationConfig bannerNotificationConfig;
        [Exclude]
        private BootstrapConfig bootstrapConfig;
        [Exclude]
        private CardGameData cardGameData;
        [Exclude]
        private GameKit.Collection.CollectionConfig collectionConfig;
        /// <summary>
        /// One of four Include fields: TinyJSON writes it when encoding this object, and
        /// ClearDefaultData does not touch it, so whatever currency data is held here outlives a
        /// reset of the other caches.
        /// </summary>
        [Include]
        private CurrencyData currencyData;
        [Exclude]
        private DailyRewardConfig dailyRewardConfig;
        [Exclude]
        private GameKit.InventoryManagement.DefaultInventory defaultInventory;
        [Exclude]
        private ForceUpdate forceUpdate;
        [Exclude]
        private GameModeConfig gameModeConfig;
        [Exclude]
        private GamePlayConfig gamePlayConfig;
        [Exclude]
        private GameRewardConfig gameRewardConfig;
        /// <summary>
        /// Marked Include like currencyData, so it is encoded with this object and survives
        /// ClearDefaultData.
        /// </summary>
        [Include]
        private GameSettingData gameSettingData;
        [Exclude]
        private GeneralConfig generalConfig;
        /// <summary>
        /// Include field: it is encoded and kept across clears, unlike the purchase and store
        /// configs that are excluded.
        /// </summary>
        [Include]
        private IapCacheData iapCacheData;
        [Exclude]
        private LocalizationData localizationData;
        [Exclude]
        private GameKit.Achievement.Mission.MissionConfig missionConfig;
        [Exclude]
        private GameKit.Store.NECConfig nECConfig;
        [Exclude]
        private OpponentAnimationConfig opponentAnimationConfig;
        [Exclude]
        private OpponentCharacterSet opponentCharacterSet;
        [Exclude]
        private OpponentSelectConfig opponentSelectConfig;
        [Exclude]
        private OverlayDialogConfig overlayDialogConfig;
        [Exclude]
        private PurchaseConfig purchaseConfig;
        [Exclude]
        private GameKit.QuestSystem.QuestConfig questConfig;
        [Exclude]
        private RateMeConfig rateMeConfig;
        [Exclude]
        private ReshuffleData reshuffleData;
        [Exclude]
        private ResolutionData resolutionData;
        [Exclude]
        private ReviveConfig reviveConfig;
        [Exclude]
        private SafeguardConfig safeguardConfig;
        /// <summary>
        /// Include field, the fourth and last; it is kept across ClearDefaultData together with
        /// currencyData, gameSettingData and iapCacheData.
        /// </summary>
        [Include]
        private SlotProfileData slotProfileData;
        [Exclude]
        private GameKit.StarMap.StarMapConfig starMapConfig;
        [Exclude]
        private GameKit.Store.StoreConfig storeConfig;
        [Exclude]
        private StoryConfig storyConfig;
        [Exclude]
        private TableTalk tableTalk;
        [Exclude]
        private TimeAPIConfig timeAPIConfig;
        [Exclude]
        private TutorialConfig tutorialConfig;
        [Exclude]
        private VirtualGoodsConfig virtualGoodsConfig;
        [Exclude]
        private VisualConfig visualConfig;

        /// <summary>
        /// Leaves every field null. Nothing is fetched until GetData asks for a type, so
        /// constructing this object costs no prototype lookups.
        /// </summary>
        public GlobalData() { }

        /// <summary>
        /// Looks up typeof(T) in a table of cases and runs the matching getter, which fills its
        /// field if needed, then casts the result to T. For example,
        /// GetData&lt;TutorialConfig&gt;() runs SafeGet_TutorialConfig and returns the cached
        /// tutorialConfig: the same object on every call until ClearDefaultData nulls it.
        /// </summary>
        public override T GetData<T>()
        {
            // Starts at null so a type with no case, which reaches only the Default branch,
            // returns null rather than a value left over from another branch.
            IGlobalData data = null;

            // Each case pairs a type with its getter. A new data type needs a field, a getter and
            // a case here, and also a line in ClearDefaultData unless it is to survive resets. A
            // type with no case is never cached.
            TypeSwitch.Do(typeof(T),
                TypeSwitch.Case<AdsConfig>(() => { data = SafeGet_AdsConfig(); }),
                TypeSwitch.Case<AIData>(() => { data = SafeGet_LanvaTiaAppCoreDataV1AIData(); }),
                TypeSwitch.Case<AnimationConfig>(() => { data = SafeGet_HeartsConfigAnimationConfig(); }),
                TypeSwitch.Case<AssetManagementData>(() => { data = SafeGet_LanvaTiaAppCoreDataAssetManagementData(); }),
                TypeSwitch.Case<BackGroundData>(() => { data = SafeGet_BackGroundData(); }),
                TypeSwitch.Case<BannerNotificationConfig>(() => { data = SafeGet_BannerNotificationConfig(); }),
                TypeSwitch.Case<BootstrapConfig>(() => { data = SafeGet_LanvaTiaAppCoreBootstrappingBootstrapConfig(); }),
                TypeSwitch.Case<CardGameData>(() => { data = SafeGet_LanvaTiaAppCoreDataV1CardGameData(); }),
                TypeSwitch.Case<GameKit.Collection.CollectionConfig>(() => { data = SafeGet_LanvaTiaGameKitCollectionCollectionConfig(); }),
                TypeSwitch.Case<CurrencyData>(() => { data = SafeGet_LanvaTiaAppVirtualCurrencyCurrencyData(); }),
                TypeSwitch.Case<DailyRewardConfig>(() => { data = SafeGet_DailyRewardConfig(); }),
                TypeSwitch.Case<GameKit.InventoryManagement.DefaultInventory>(() => { data = SafeGet_LanvaTiaGameKitInventoryManagementDefaultInventory(); }),
                TypeSwitch.Case<ForceUpdate>(() => { data = SafeGet_HeartsConfigForceUpdate(); }),
                TypeSwitch.Case<GameModeConfig>(() => { data = SafeGet_GameModeConfig(); }),
                TypeSwitch.Case<GamePlayConfig>(() => { data = SafeGet_GamePlayConfig(); }),
                TypeSwitch.Case<GameRewardConfig>(() => { data = SafeGet_GameRewardConfig(); }),
                TypeSwitch.Case<GameSettingData>(() => { data = SafeGet_GameSettingData(); }),
                TypeSwitch.Case<GeneralConfig>(() => { data = SafeGet_GeneralConfig(); }),
                TypeSwitch.Case<IapCacheData>(() => { data = SafeGet_IapCacheData(); }),
                TypeSwitch.Case<LocalizationData>(() => { data = SafeGet_LanvaTiaAppCoreDataLocalizationData(); }),
                TypeSwitch.Case<GameKit.Achievement.Mission.MissionConfig>(() => { data = SafeGet_LanvaTiaGameKitAchievementMissionMissionConfig(); }),
                TypeSwitch.Case<GameKit.Store.NECConfig>(() => { data = SafeGet_LanvaTiaGameKitStoreNECConfig(); }),
                TypeSwitch.Case<OpponentAnimationConfig>(() => { data = SafeGet_OpponentAnimationConfig(); }),
                TypeSwitch.Case<OpponentCharacterSet>(() => { data = SafeGet_HeartsOpponentCharacterSet(); }),
                TypeSwitch.Case<OpponentSelectConfig>(() => { data = SafeGet_LanvaTiaAppCoreDataOpponentSelectConfig(); }),
                TypeSwitch.Case<OverlayDialogConfig>(() => { data = SafeGet_OverlayDialogConfig(); }),
                TypeSwitch.Case<PurchaseConfig>(() => { data = SafeGet_PurchaseConfig(); }),
                TypeSwitch.Case<GameKit.QuestSystem.QuestConfig>(() => { data = SafeGet_LanvaTiaGameKitQuestSystemQuestConfig(); }),
                TypeSwitch.Case<RateMeConfig>(() => { data = SafeGet_RateMeConfig(); }),
                TypeSwitch.Case<ReshuffleData>(() => { data = SafeGet_ReshuffleData(); }),
                TypeSwitch.Case<ResolutionData>(() => { data = SafeGet_ResolutionData(); }),
                TypeSwitch.Case<ReviveConfig>(() => { data = SafeGet_ReviveConfig(); }),
                TypeSwitch.Case<SafeguardConfig>(() => { data = SafeGet_SafeguardConfig(); }),
                TypeSwitch.Case<SlotProfileData>(() => { data = SafeGet_LanvaTiaAppCoreDataSlotProfileData(); }),
                TypeSwitch.Case<GameKit.StarMap.StarMapConfig>(() => { data = SafeGet_LanvaTiaGameKitStarMapStarMapConfig(); }),
                TypeSwitch.Case<GameKit.Store.StoreConfig>(() => { data = SafeGet_LanvaTiaGameKitStoreStoreConfig(); }),
                TypeSwitch.Case<StoryConfig>(() => { data = SafeGet_AdventuresCutsceneConfigStoryConfig(); }),
                TypeSwitch.Case<TableTalk>(() => { data = SafeGet_TableTalk(); }),
                TypeSwitch.Case<TimeAPIConfig>(() => { data = SafeGet_TimeAPIConfig(); }),
                TypeSwitch.Case<TutorialConfig>(() => { data = SafeGet_TutorialConfig(); }),
                TypeSwitch.Case<VirtualGoodsConfig>(() => { data = SafeGet_VirtualGoodsConfig(); }),
                TypeSwitch.Case<VisualConfig>(() => { data = SafeGet_HeartsConfigVisualConfig(); }),
                TypeSwitch.Default(() => { data = null; })
            );

            // The cast holds because each case assigns an object of exactly the type it names. For
            // a type that hit Default, casting null yields null when T is a reference type.
            return (T)data;
        }

        /// <summary>
        /// Preserve stops Unity's code stripping from removing this method, which would also drop
        /// the generic instantiations it names.
        /// </summary>
        [Preserve]
        void SupportTypesForAOT()
        {
            //This little ditty is all you need to support types that are reflected on
            //AOT platforms. It doesn't need to be called, it only needs to be in the code
            //so the compiler doesn't skip it.
            JSON.SupportDecodeType<AdPlaySessionConfig>();
            // Primitive types are listed too. The decoder reaches them through the same generic
            // path as the config classes, so each one a decoded field uses needs its own entry.
            JSON.SupportDecodeType<float>();
            JSON.SupportDecodeType<int>();
            JSON.SupportDecodeType<string>();
            JSON.SupportDecodeType<bool>();
            // Enums are registered one at a time like classes, so a new enum field in any config
            // needs its own line here.
            JSON.SupportDecodeType<BootstrapLoadingType>();
            JSON.SupportDecodeType<LanvaTia.CardEngine.CardEngineConfig>();
            JSON.SupportDecodeType<RedoConfig>();
            JSON.SupportDecodeType<GameSpeed>();
            JSON.SupportDecodeType<Hearts.AI.CardGameAI.BaseDifficulty>();
            JSON.SupportDecodeType<GameKit.Match.GameMode.GameModeCost>();
            JSON.SupportDecodeType<CharacterDialogConfig>();
            JSON.SupportDecodeType<AnnotationDialogConfig>();
            JSON.SupportDecodeType<BannerDialogConfig>();
            JSON.SupportDecodeType<ScaleData>();
            JSON.SupportDecodeType<GameKit.RewardSystem.Reward.SimpleReward>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.Visual>();
            JSON.SupportDecodeType<CardConfig>();
            JSON.SupportDecodeType<FanConfig>();
            JSON.SupportDecodeType<EndOfMatchAnimConfig>();
            JSON.SupportDecodeType<LevelConfig>();
            JSON.SupportDecodeType<DifficultyModel>();
            JSON.SupportDecodeType<SpeedConfig>();
            JSON.SupportDecodeType<char>();
            JSON.SupportDecodeType<BackGroundDatas>();
            JSON.SupportDecodeType<Hearts.UI.BannerNotification.Data.BannerSlot>();
            JSON.SupportDecodeType<GameTypeConfig>();
            JSON.SupportDecodeType<GameKit.Collection.Model.CollectionGroup>();
            JSON.SupportDecodeType<CurrencyDatas>();
            JSON.SupportDecodeType<GameKit.Match.GameMode.GameModeData>();
            JSON.SupportDecodeType<GameKit.RewardSystem.Reward.RewardBundle>();
            JSON.SupportDecodeType<StoreItemPrice>();
            JSON.SupportDecodeType<LanvaTia.App.Localization.LanguageServerData>();
            JSON.SupportDecodeType<GameKit.Achievement.Mission.Mission>();
            JSON.SupportDecodeType<GameKit.Store.NECItem>();
            JSON.SupportDecodeType<OpponentCharacter>();
            JSON.SupportDecodeType<GameKit.Match.GameMode.GameModeCostType>();
            JSON.SupportDecodeType<Product>();
            JSON.SupportDecodeType<GameKit.QuestSystem.Model.QuestModel>();
            JSON.SupportDecodeType<GameKit.StarMap.Constellation>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.HSLColor>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.Tab>();
            JSON.SupportDecodeType<GameKit.Store.StoreItem>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.SaleEvent>();
            JSON.SupportDecodeType<CutsceneConfiguration>();
            JSON.SupportDecodeType<TableTalkGroup>();
            JSON.SupportDecodeType<TutorialData>();
            JSON.SupportDecodeType<GameKit.VirtualGoods.GameItem>();
            JSON.SupportDecodeType<Drag>();
            JSON.SupportDecodeType<DragPassThreshold>();
            JSON.SupportDecodeType<Scroll>();
            JSON.SupportDecodeType<ClickFrame>();
            JSON.SupportDecodeType<Swipe>();
            JSON.SupportDecodeType<ShiftHand>();
            JSON.SupportDecodeType<Anchor>();
            JSON.SupportDecodeType<FanConfig.CardSize>();
            JSON.SupportDecodeType<LevelConfig.Strategy>();
            JSON.SupportDecodeType<CardShuffleAnimConfig>();
            JSON.SupportDecodeType<CardPassAnimConfig>();
            JSON.SupportDecodeType<CardPlayAnimConfig>();
            JSON.SupportDecodeType<TrickWonAnimConfig>();
            JSON.SupportDecodeType<AIThinkTimeConfig>();
            JSON.SupportDecodeType<ShootTheMoonAnimConfig>();
            JSON.SupportDecodeType<SuitScaleAnimConfig>();
            JSON.SupportDecodeType<LanvaTia.CardEngine.DeckConfig>();
            JSON.SupportDecodeType<LanvaTia.CardEngine.CardData>();
            JSON.SupportDecodeType<LanvaTia.CardEngine.Suit>();
            JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.Team.PartnerShipType>();
            JSON.SupportDecodeType<CardEvaluatorConfig>();
            JSON.SupportDecodeType<CardPassingConfig>();
            JSON.SupportDecodeType<ScoringConfig>();
            JSON.SupportDecodeType<CardPlayingConfig>();
            JSON.SupportDecodeType<BiddingConfig>();
            JSON.SupportDecodeType<EndOfGameConfig>();
            JSON.SupportDecodeType<LanvaTia.CardEngine.CardDealerTemplate>();
            JSON.SupportDecodeType<GameKit.Collection.Model.CollectionGroupType>();
            JSON.SupportDecodeType<double>();
            JSON.SupportDecodeType<GameKit.InventoryManagement.DefaultInventoryItem>();
            JSON.SupportDecodeType<UnityEngine.SystemLanguage>();
            JSON.SupportDecodeType<GameKit.Achievement.Mission.MissionType>();
            JSON.SupportDecodeType<LanvaTia.App.InAppPurchaser.Interface.PurchaseType>();
            JSON.SupportDecodeType<PlatformProductID>();
            JSON.SupportDecodeType<LanvaTia.App.InAppPurchaser.Interface.IPlatformProductID>();
            JSON.SupportDecodeType<ProductMetadata>();
            JSON.SupportDecodeType<GameKit.QuestSystem.Model.QuestType>();
            JSON.SupportDecodeType<GameKit.QuestSystem.Model.ActivationType>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.TabType>();
            JSON.SupportDecodeType<GameKit.Store.StoreItem.PurchaseType>();
            JSON.SupportDecodeType<GameKit.Store.StoreItem.CellType>();
            JSON.SupportDecodeType<GameKit.Store.StoreItem.CostType>();
            JSON.SupportDecodeType<GameKit.Store.ItemCost>();
            // DateTime, and further down DayOfWeek, TimeSpan and DateTimeKind, are framework
            // types. They are registered the same way as project types, because decode support
            // does not depend on where a type is declared.
            JSON.SupportDecodeType<DateTime>();
            JSON.SupportDecodeType<LocalizeSetting>();
            JSON.SupportDecodeType<GameKit.VirtualGoods.UsageType>();
            JSON.SupportDecodeType<GameKit.VirtualGoods.RarityType>();
            JSON.SupportDecodeType<GameKit.VirtualGoods.GameItemType>();
            JSON.SupportDecodeType<GameKit.VirtualGoods.GameItemMeta>();
            // Unity's Vector2 struct gets an entry like any other decoded type.
            JSON.SupportDecodeType<UnityEngine.Vector2>();
            JSON.SupportDecodeType<FanConfig.Resolution>();
            JSON.SupportDecodeType<FloatRange>();
            JSON.SupportDecodeType<Hearts.UI.BannerNotification.Data.Banner>();
            JSON.SupportDecodeType<CardPassingConfig.CardPassingStyle>();
            JSON.SupportDecodeType<BagsConfig>();
            JSON.SupportDecodeType<CardPlayingConfig.LeadingPlayerChosen>();
            JSON.SupportDecodeType<BiddingConfig.BiddingStyle>();
            JSON.SupportDecodeType<EndOfGameConfig.WinCondition>();
            JSON.SupportDecodeType<EndOfGameConfig.CompareCondition>();
            JSON.SupportDecodeType<GameKit.Collection.Model.CollectionItem>();
            JSON.SupportDecodeType<GameKit.Collection.Model.CollectionProgressMessage>();
            JSON.SupportDecodeType<GameKit.RewardSystem.Reward.RewardTier>();
            JSON.SupportDecodeType<GameKit.Achievement.Mission.MissionLocalizedParams>();
            JSON.SupportDecodeType<GameKit.Achievement.Mission.MissionRequirement>();
            JSON.SupportDecodeType<OpponentRewardBundle>();
            JSON.SupportDecodeType<decimal>();
            JSON.SupportDecodeType<GameKit.StarMap.Constellation.Reward>();
            JSON.SupportDecodeType<GameKit.StarMap.Constellation.Dynamic>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.ItemOfTab>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.PriceSale>();
            JSON.SupportDecodeType<GameKit.Store.StoreConfig.QuantityScale>();
            JSON.SupportDecodeType<DayOfWeek>();
            JSON.SupportDecodeType<TimeSpan>();
            JSON.SupportDecodeType<long>();
            JSON.SupportDecodeType<DateTimeKind>();
            JSON.SupportDecodeType<ConversationProfile>();
            JSON.SupportDecodeType<TableTalkMessage>();
            JSON.SupportDecodeType<Hearts.UI.BannerNotification.Data.BannerType>();
            JSON.SupportDecodeType<ScoreObject>();
            JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.Team.TeamType>();
            JSON.SupportDecodeType<CardPlayingAnimType>();
            JSON.SupportDecodeType<GameKit.Collection.Model.MessageEventType>();
            JSON.SupportDecodeType<GameKit.QuestSystem.Graph.Action.NarrativeCharPosAction>();
            JSON.SupportDecodeType<TableTalkPosition>();
            JSON.SupportDecodeType<GameKit.RewardSystem.Reward.Reward>();

            // This begins the list section. SupportDecodeList<T> covers List<T>, which is a
            // separate instantiation from T itself, so LevelConfig appears both above and here.
            JSON.SupportDecodeList<LevelConfig>();
            JSON.SupportDecodeList<DifficultyModel>();
            // List<string> needs this entry even though string is already registered singly above.
            JSON.SupportDecodeList<string>();
            JSON.SupportDecodeList<Hearts.UI.BannerNotification.Data.BannerSlot>();
            JSON.SupportDecodeList<GameKit.Collection.Model.CollectionGroup>();
            JSON.SupportDecodeList<CurrencyDatas>();
            JSON.SupportDecodeList<GameKit.Match.GameMode.GameModeData>();
            JSON.SupportDecodeList<GameKit.RewardSystem.Reward.RewardBundle>();
            JSON.SupportDecodeList<StoreItemPrice>();
            JSON.SupportDecodeList<LanvaTia.App.Localization.LanguageServerData>();
            JSON.SupportDecodeList<GameKit.Achievement.Mission.Mission>();
            JSON.SupportDecodeList<GameKit.Store.NECItem>();
            JSON.SupportDecodeList<OpponentCharacter>();
            JSON.SupportDecodeList<GameKit.QuestSystem.Model.QuestModel>();
            JSON.SupportDecodeList<int>();
            JSON.SupportDecodeList<GameKit.StarMap.Constellation>();
            JSON.SupportDecodeList<GameKit.Store.StoreConfig.Tab>();
            JSON.SupportDecodeList<GameKit.Store.StoreItem>();
            JSON.SupportDecodeList<GameKit.Store.StoreConfig.SaleEvent>();
            JSON.SupportDecodeList<CutsceneConfiguration>();
            JSON.SupportDecodeList<TableTalkGroup>();
            JSON.SupportDecodeList<TutorialData>();
            JSON.SupportDecodeList<GameKit.VirtualGoods.GameItem>();
            JSON.SupportDecodeList<LanvaTia.CardEngine.CardDealerTemplate>();
            JSON.SupportDecodeList<GameKit.InventoryManagement.DefaultInventoryItem>();
            JSON.SupportDecodeList<FanConfig.Resolution>();
            JSON.SupportDecodeList<Hearts.UI.BannerNotification.Data.Banner>();
            JSON.SupportDecodeList<GameKit.Collection.Model.CollectionItem>();
            JSON.SupportDecodeList<GameKit.Collection.Model.CollectionProgressMessage>();
            JSON.SupportDecodeList<GameKit.RewardSystem.Reward.RewardTier>();
            JSON.SupportDecodeList<GameKit.Achievement.Mission.MissionLocalizedParams>();
            JSON.SupportDecodeList<GameKit.Achievement.Mission.MissionRequirement>();
            JSON.SupportDecodeList<OpponentRewardBundle>();
            JSON.SupportDecodeList<GameKit.StarMap.Constellation.Reward>();
            JSON.SupportDecodeList<GameKit.StarMap.Constellation.Dynamic>();
            JSON.SupportDecodeList<GameKit.Store.StoreConfig.ItemOfTab>();
            JSON.SupportDecodeList<GameKit.Store.StoreConfig.PriceSale>();
            JSON.SupportDecodeList<GameKit.Store.StoreConfig.QuantityScale>();
            JSON.SupportDecodeList<ConversationProfile>();
            JSON.SupportDecodeList<TableTalkMessage>();
            JSON.SupportDecodeList<ScoreObject>();
            JSON.SupportDecodeList<GameKit.RewardSystem.Reward.Reward>();

            // This begins the dictionary section, with one entry per key and value pair. Here the
            // enum GameSpeed is the key, and both GameSpeed and SpeedConfig are also registered
            // singly above.
            JSON.SupportDecodeDictionary<GameSpeed, SpeedConfig>();
            JSON.SupportDecodeDictionary<string, BackGroundDatas>();
            JSON.SupportDecodeDictionary<string, GameTypeConfig>();
            // Values can themselves be lists. The inner List<CardDealerTemplate> also has its own
            // line in the list section, so each level of nesting is covered.
            JSON.SupportDecodeDictionary<string, List<LanvaTia.CardEngine.CardDealerTemplate>>();
            JSON.SupportDecodeDictionary<string, List<GameKit.InventoryManagement.DefaultInventoryItem>>();
            JSON.SupportDecodeDictionary<string, Product>();
            JSON.SupportDecodeDictionary<string, string>();
            JSON.SupportDecodeDictionary<string, LanvaTia.CardEngine.DeckConfig>();
            JSON.SupportDecodeDictionary<string, List<string>>();
            JSON.SupportDecodeDictionary<string, LanvaTia.CardEngine.CardData>();
            JSON.SupportDecodeDictionary<string, LanvaTia.CardEngine.Suit>();
            JSON.SupportDecodeDictionary<int, int>();
            // A dictionary nested as a value. The inner Dictionary<string, int> is registered as
            // its own entry on the next line.
            JSON.SupportDecodeDictionary<string, Dictionary<string, int>>();
            JSON.SupportDecodeDictionary<string, int>();
            // An enum key with a nested Dictionary<int, int> value. The inner dictionary's entry
            // is the Dictionary<int, int> line above.
            JSON.SupportDecodeDictionary<LanvaTia.TrickBasedCardGame.Team.TeamType, Dictionary<int, int>>();
            JSON.SupportDecodeDictionary<int, List<string>>();
            JSON.SupportDecodeDictionary<int, string>();
            JSON.SupportDecodeDictionary<string, CardPlayingAnimType>();
        }

        /// <summary>
        /// Returns the cached adsConfig. On first use it fetches the value through GetPrototypeData
        /// and falls back to a new AdsConfig when that gives null. Example: a first call with no
        /// prototype creates one instance, and a later call finds the field set and returns that
        /// same instance with no further lookup.
        /// </summary>
        private AdsConfig SafeGet_AdsConfig()
        {
            // Only a null field triggers the lookup, so a cached instance is not refreshed from
            // prototype data until ClearDefaultData clears it.
            if (adsConfig == null)
            {
                adsConfig = GetPrototypeData<AdsConfig>();
            }
            // This second check covers GetPrototypeData returning null. After it the field is
            // non-null, so the getter never returns null.
            if (adsConfig == null)
            {
                // A default instance is cached just like a fetched one. Later calls keep returning
                // it, even if prototype data becomes available, until the next ClearDefaultData.
                adsConfig = new AdsConfig();
            }
            return adsConfig;
        }

        /// <summary>
        /// The getter's name differs from the field and type names. The AIData case in GetData is
        /// its only caller, so a rename must update that case too.
        /// </summary>
        private AIData SafeGet_LanvaTiaAppCoreDataV1AIData()
        {
            if (aIData == null)
            {
                aIData = GetPrototypeData<AIData>();
            }
            if (aIData == null)
            {
                aIData = new AIData();
            }
            return aIData;
        }

        /// <summary>
        /// Checking the prototype before constructing matters. If the order were swapped, a new
        /// AnimationConfig would always fill the field first and prototype data would never be
        /// used.
        /// </summary>
        private AnimationConfig SafeGet_HeartsConfigAnimationConfig()
        {
            if (animationConfig == null)
            {
                animationConfig = GetPrototypeData<AnimationConfig>();
            }
            if (animationConfig == null)
            {
                animationConfig = new AnimationConfig();
            }
            return animationConfig;
        }

        /// <summary>
        /// Every caller between clears gets the same AssetManagementData, so a change one caller
        /// makes to the returned object is seen by all later callers.
        /// </summary>
        private AssetManagementData SafeGet_LanvaTiaAppCoreDataAssetManagementData()
        {
            if (assetManagementData == null)
            {
                assetManagementData = GetPrototypeData<AssetManagementData>();
            }
            if (assetManagementData == null)
            {
                assetManagementData = new AssetManagementData();
            }
            return assetManagementData;
        }

        /// <summary>
        /// After ClearDefaultData, the next BackGroundData request repeats the prototype lookup. A
        /// prototype that has become available since the last fetch is picked up only at that
        /// point.
        /// </summary>
        private BackGroundData SafeGet_BackGroundData()
        {
            if (backGroundData == null)
            {
                backGroundData = GetPrototypeData<BackGroundData>();
            }
            if (backGroundData == null)
            {
                backGroundData = new BackGroundData();
            }
            return backGroundData;
        }

        /// <summary>
        /// Like each getter here, it reads and writes only its own field, so requesting
        /// BannerNotificationConfig never fills or touches another cache.
        /// </summary>
        private BannerNotificationConfig SafeGet_BannerNotificationConfig()
        {
            if (bannerNotificationConfig == null)
            {
                bannerNotificationConfig = GetPrototypeData<BannerNotificationConfig>();
            }
            if (bannerNotificationConfig == null)
            {
                bannerNotificationConfig = new BannerNotificationConfig();
            }
            return bannerNotificationConfig;
        }

        /// <summary>
        /// The lookup result is checked only for null, so any non-null object GetPrototypeData
        /// returns is cached and handed out unchanged.
        /// </summary>
        private BootstrapConfig SafeGet_LanvaTiaAppCoreBootstrappingBootstrapConfig()
        {
            if (bootstrapConfig == null)
            {
                bootstrapConfig = GetPrototypeData<BootstrapConfig>();
            }
            if (bootstrapConfig == null)
            {
                bootstrapConfig = new BootstrapConfig();
            }
            return bootstrapConfig;
        }

        /// <summary>
        /// With a prototype present, the first call caches it. For example, two
        /// GetData&lt;CardGameData&gt;() calls cost one GetPrototypeData call.
        /// </summary>
        private CardGameData SafeGet_LanvaTiaAppCoreDataV1CardGameData()
        {
            if (cardGameData == null)
            {
                cardGameData = GetPrototypeData<CardGameData>();
            }
            if (cardGameData == null)
            {
                cardGameData = new CardGameData();
            }
            return cardGameData;
        }

        /// <summary>
        /// The GameKit.Collection path names one type in four places: the field, the GetData case
        /// and both type arguments here. All four must stay the same.
        /// </summary>
        private GameKit.Collection.CollectionConfig SafeGet_LanvaTiaGameKitCollectionCollectionConfig()
        {
            if (collectionConfig == null)
            {
                collectionConfig = GetPrototypeData<GameKit.Collection.CollectionConfig>();
            }
            if (collectionConfig == null)
            {
                collectionConfig = new GameKit.Collection.CollectionConfig();
            }
            return collectionConfig;
        }

        /// <summary>
        /// Nothing in this class nulls currencyData. Once the field is filled, by this getter or by
        /// decoding into the Include field, every later request skips both the lookup and
        /// construction.
        /// </summary>
        private CurrencyData SafeGet_LanvaTiaAppVirtualCurrencyCurrencyData()
        {
            if (currencyData == null)
            {
                currencyData = GetPrototypeData<CurrencyData>();
            }
            if (currencyData == null)
            {
                // A default created here then becomes part of what TinyJSON encodes, because the
                // field is marked Include.
                currencyData = new CurrencyData();
            }
            return currencyData;
        }

        /// <summary>
        /// dailyRewardConfig is nulled by ClearDefaultData, so unlike the currency getter, this
        /// lookup can run again after each clear.
        /// </summary>
        private DailyRewardConfig SafeGet_DailyRewardConfig()
        {
            if (dailyRewardConfig == null)
            {
                dailyRewardConfig = GetPrototypeData<DailyRewardConfig>();
            }
            if (dailyRewardConfig == null)
            {
                dailyRewardConfig = new DailyRewardConfig();
            }
            return dailyRewardConfig;
        }

        /// <summary>
        /// When no prototype exists, callers get whatever the DefaultInventory parameterless
        /// constructor sets up.
        /// </summary>
        private GameKit.InventoryManagement.DefaultInventory SafeGet_LanvaTiaGameKitInventoryManagementDefaultInventory()
        {
            if (defaultInventory == null)
            {
                defaultInventory = GetPrototypeData<GameKit.InventoryManagement.DefaultInventory>();
            }
            if (defaultInventory == null)
            {
                defaultInventory = new GameKit.InventoryManagement.DefaultInventory();
            }
            return defaultInventory;
        }

        /// <summary>
        /// The lookup is keyed by the generic type argument alone, with no id passed, so this
        /// getter can reach only one prototype per type.
        /// </summary>
        private ForceUpdate SafeGet_HeartsConfigForceUpdate()
        {
            if (forceUpdate == null)
            {
                forceUpdate = GetPrototypeData<ForceUpdate>();
            }
            if (forceUpdate == null)
            {
                forceUpdate = new ForceUpdate();
            }
            return forceUpdate;
        }

        /// <summary>
        /// Between two ClearDefaultData calls, at most one GetPrototypeData&lt;GameModeConfig&gt;()
        /// call is made: on the first request that finds the field null.
        /// </summary>
        private GameModeConfig SafeGet_GameModeConfig()
        {
            if (gameModeConfig == null)
            {
                gameModeConfig = GetPrototypeData<GameModeConfig>();
            }
            if (gameModeConfig == null)
            {
                gameModeConfig = new GameModeConfig();
            }
            return gameModeConfig;
        }

        /// <summary>
        /// A default is cached the same way as a fetched config, so callers cannot tell from the
        /// result whether the prototype lookup succeeded.
        /// </summary>
        private GamePlayConfig SafeGet_GamePlayConfig()
        {
            if (gamePlayConfig == null)
            {
                gamePlayConfig = GetPrototypeData<GamePlayConfig>();
            }
            if (gamePlayConfig == null)
            {
                gamePlayConfig = new GamePlayConfig();
            }
            return gamePlayConfig;
        }

        /// <summary>
        /// Once cached, a request is just a null check and a return, so repeated GetData calls for
        /// GameRewardConfig stay cheap.
        /// </summary>
        private GameRewardConfig SafeGet_GameRewardConfig()
        {
            if (gameRewardConfig == null)
            {
                gameRewardConfig = GetPrototypeData<GameRewardConfig>();
            }
            if (gameRewardConfig == null)
            {
                gameRewardConfig = new GameRewardConfig();
            }
            return gameRewardConfig;
        }

        /// <summary>
        /// An Include field: a default made on the first request is written out by TinyJSON
        /// encoding. ClearDefaultData leaves the field alone, so settings changed on the returned
        /// object persist across clears.
        /// </summary>
        private GameSettingData SafeGet_GameSettingData()
        {
            if (gameSettingData == null)
            {
                gameSettingData = GetPrototypeData<GameSettingData>();
            }
            if (gameSettingData == null)
            {
                gameSettingData = new GameSettingData();
            }
            return gameSettingData;
        }

        /// <summary>
        /// The GetData cast to T works because this getter's return type is exactly GeneralConfig,
        /// the type named in its case.
        /// </summary>
        private GeneralConfig SafeGet_GeneralConfig()
        {
            if (generalConfig == null)
            {
                generalConfig = GetPrototypeData<GeneralConfig>();
            }
            if (generalConfig == null)
            {
                generalConfig = new GeneralConfig();
            }
            return generalConfig;
        }

        /// <summary>
        /// A non-null iapCacheData skips both the prototype lookup and construction. Being an
        /// Include field, it is kept across clears and encoded.
        /// </summary>
        private IapCacheData SafeGet_IapCacheData()
        {
            if (iapCacheData == null)
            {
                iapCacheData = GetPrototypeData<IapCacheData>();
            }
            if (iapCacheData == null)
            {
                iapCacheData = new IapCacheData();
            }
            return iapCacheData;
        }

        /// <summary>
        /// After each ClearDefaultData the next request fetches again. Code still holding the older
        /// LocalizationData keeps it, so it may differ from what the next request returns.
        /// </summary>
        private LocalizationData SafeGet_LanvaTiaAppCoreDataLocalizationData()
        {
            if (localizationData == null)
            {
                localizationData = GetPrototypeData<LocalizationData>();
            }
            if (localizationData == null)
            {
                localizationData = new LocalizationData();
            }
            return localizationData;
        }

        /// <summary>
        /// The first null check is what stops this getter from overwriting a mission config that is
        /// already cached.
        /// </summary>
        private GameKit.Achievement.Mission.MissionConfig SafeGet_LanvaTiaGameKitAchievementMissionMissionConfig()
        {
            if (missionConfig == null)
            {
                missionConfig = GetPrototypeData<GameKit.Achievement.Mission.MissionConfig>();
            }
            if (missionConfig == null)
            {
                missionConfig = new GameKit.Achievement.Mission.MissionConfig();
            }
            return missionConfig;
        }

        /// <summary>
        /// nECConfig backs the GameKit.Store.NECConfig case. A new NECConfig is used when no
        /// prototype is returned.
        /// </summary>
        private GameKit.Store.NECConfig SafeGet_LanvaTiaGameKitStoreNECConfig()
        {
            if (nECConfig == null)
            {
                nECConfig = GetPrototypeData<GameKit.Store.NECConfig>();
            }
            if (nECConfig == null)
            {
                nECConfig = new GameKit.Store.NECConfig();
            }
            return nECConfig;
        }

        /// <summary>
        /// The opponent animation, character set and select configs each have their own field, so
        /// filling or clearing one has no effect on the others.
        /// </summary>
        private OpponentAnimationConfig SafeGet_OpponentAnimationConfig()
        {
            if (opponentAnimationConfig == null)
            {
                opponentAnimationConfig = GetPrototypeData<OpponentAnimationConfig>();
            }
            if (opponentAnimationConfig == null)
            {
                opponentAnimationConfig = new OpponentAnimationConfig();
            }
            return opponentAnimationConfig;
        }

        /// <summary>
        /// When no prototype exists, callers get a constructed OpponentCharacterSet rather than
        /// null, so a null test on the result will not detect the missing prototype.
        /// </summary>
        private OpponentCharacterSet SafeGet_HeartsOpponentCharacterSet()
        {
            if (opponentCharacterSet == null)
            {
                opponentCharacterSet = GetPrototypeData<OpponentCharacterSet>();
            }
            if (opponentCharacterSet == null)
            {
                opponentCharacterSet = new OpponentCharacterSet();
            }
            return opponentCharacterSet;
        }

        /// <summary>
        /// Cached in opponentSelectConfig until ClearDefaultData, which nulls it along with the
        /// other excluded fields.
        /// </summary>
        private OpponentSelectConfig SafeGet_LanvaTiaAppCoreDataOpponentSelectConfig()
        {
            if (opponentSelectConfig == null)
            {
                opponentSelectConfig = GetPrototypeData<OpponentSelectConfig>();
            }
            if (opponentSelectConfig == null)
            {
                opponentSelectConfig = new OpponentSelectConfig();
            }
            return opponentSelectConfig;
        }

        /// <summary>
        /// A request fills this object's field, so GetData changes the state of this object even
        /// though it only returns data.
        /// </summary>
        private OverlayDialogConfig SafeGet_OverlayDialogConfig()
        {
            if (overlayDialogConfig == null)
            {
                overlayDialogConfig = GetPrototypeData<OverlayDialogConfig>();
            }
            if (overlayDialogConfig == null)
            {
                overlayDialogConfig = new OverlayDialogConfig();
            }
            return overlayDialogConfig;
        }

        /// <summary>
        /// purchaseConfig is reset by ClearDefaultData but iapCacheData is not. After a clear, the
        /// purchase config is fetched again while the IAP cache object stays.
        /// </summary>
        private PurchaseConfig SafeGet_PurchaseConfig()
        {
            if (purchaseConfig == null)
            {
                purchaseConfig = GetPrototypeData<PurchaseConfig>();
            }
            if (purchaseConfig == null)
            {
                purchaseConfig = new PurchaseConfig();
            }
            return purchaseConfig;
        }

        /// <summary>
        /// The GetData case must name the same qualified QuestConfig type. Otherwise the request
        /// falls to the Default branch and returns null.
        /// </summary>
        private GameKit.QuestSystem.QuestConfig SafeGet_LanvaTiaGameKitQuestSystemQuestConfig()
        {
            if (questConfig == null)
            {
                questConfig = GetPrototypeData<GameKit.QuestSystem.QuestConfig>();
            }
            if (questConfig == null)
            {
                questConfig = new GameKit.QuestSystem.QuestConfig();
            }
            return questConfig;
        }

        /// <summary>
        /// When no prototype exists, a new RateMeConfig is created after each clear. Anything a
        /// caller wrote into the old default is lost on the next request.
        /// </summary>
        private RateMeConfig SafeGet_RateMeConfig()
        {
            if (rateMeConfig == null)
            {
                rateMeConfig = GetPrototypeData<RateMeConfig>();
            }
            if (rateMeConfig == null)
            {
                rateMeConfig = new RateMeConfig();
            }
            return rateMeConfig;
        }

        /// <summary>
        /// The object returned is the cached one itself, not a copy, so a caller's edits remain in
        /// this cache until the next clear.
        /// </summary>
        private ReshuffleData SafeGet_ReshuffleData()
        {
            if (reshuffleData == null)
            {
                reshuffleData = GetPrototypeData<ReshuffleData>();
            }
            if (reshuffleData == null)
            {
                reshuffleData = new ReshuffleData();
            }
            return reshuffleData;
        }

        /// <summary>
        /// The fetched ResolutionData is cached without any check of its contents. Any checks on
        /// those contents are left to callers.
        /// </summary>
        private ResolutionData SafeGet_ResolutionData()
        {
            if (resolutionData == null)
            {
                resolutionData = GetPrototypeData<ResolutionData>();
            }
            if (resolutionData == null)
            {
                resolutionData = new ResolutionData();
            }
            return resolutionData;
        }

        /// <summary>
        /// Stops at the first non-null result, checking in order: the existing field, then
        /// GetPrototypeData, then a new ReviveConfig.
        /// </summary>
        private ReviveConfig SafeGet_ReviveConfig()
        {
            if (reviveConfig == null)
            {
                reviveConfig = GetPrototypeData<ReviveConfig>();
            }
            if (reviveConfig == null)
            {
                reviveConfig = new ReviveConfig();
            }
            return reviveConfig;
        }

        /// <summary>
        /// Once made, the SafeguardConfig default is shared by every caller until ClearDefaultData
        /// discards it.
        /// </summary>
        private SafeguardConfig SafeGet_SafeguardConfig()
        {
            if (safeguardConfig == null)
            {
                safeguardConfig = GetPrototypeData<SafeguardConfig>();
            }
            if (safeguardConfig == null)
            {
                safeguardConfig = new SafeguardConfig();
            }
            return safeguardConfig;
        }

        /// <summary>
        /// Whatever a caller sets on the returned SlotProfileData is encoded with this object and
        /// kept through ClearDefaultData, so it is what later SlotProfileData requests see.
        /// </summary>
        private SlotProfileData SafeGet_LanvaTiaAppCoreDataSlotProfileData()
        {
            if (slotProfileData == null)
            {
                slotProfileData = GetPrototypeData<SlotProfileData>();
            }
            if (slotProfileData == null)
            {
                slotProfileData = new SlotProfileData();
            }
            return slotProfileData;
        }

        /// <summary>
        /// One of the excluded caches: nulled in ClearDefaultData and fetched again on the next
        /// request.
        /// </summary>
        private GameKit.StarMap.StarMapConfig SafeGet_LanvaTiaGameKitStarMapStarMapConfig()
        {
            if (starMapConfig == null)
            {
                starMapConfig = GetPrototypeData<GameKit.StarMap.StarMapConfig>();
            }
            if (starMapConfig == null)
            {
                starMapConfig = new GameKit.StarMap.StarMapConfig();
            }
            return starMapConfig;
        }

        /// <summary>
        /// StoreConfig and NECConfig both come from GameKit.Store, but each has its own field and
        /// getter, so they are fetched and cleared independently.
        /// </summary>
        private GameKit.Store.StoreConfig SafeGet_LanvaTiaGameKitStoreStoreConfig()
        {
            if (storeConfig == null)
            {
                storeConfig = GetPrototypeData<GameKit.Store.StoreConfig>();
            }
            if (storeConfig == null)
            {
                storeConfig = new GameKit.Store.StoreConfig();
            }
            return storeConfig;
        }

        /// <summary>
        /// Nothing here catches exceptions, so if GetPrototypeData throws for StoryConfig, the
        /// exception passes out through GetData.
        /// </summary>
        private StoryConfig SafeGet_AdventuresCutsceneConfigStoryConfig()
        {
            if (storyConfig == null)
            {
                storyConfig = GetPrototypeData<StoryConfig>();
            }
            if (storyConfig == null)
            {
                storyConfig = new StoryConfig();
            }
            return storyConfig;
        }

        /// <summary>
        /// Repeated calls return the identical reference, so comparing two results by reference
        /// gives true until a clear.
        /// </summary>
        private TableTalk SafeGet_TableTalk()
        {
            if (tableTalk == null)
            {
                tableTalk = GetPrototypeData<TableTalk>();
            }
            if (tableTalk == null)
            {
                tableTalk = new TableTalk();
            }
            return tableTalk;
        }

        /// <summary>
        /// TimeAPIConfig is never refreshed on its own. Only ClearDefaultData followed by a new
        /// request leads to a fresh lookup.
        /// </summary>
        private TimeAPIConfig SafeGet_TimeAPIConfig()
        {
            if (timeAPIConfig == null)
            {
                timeAPIConfig = GetPrototypeData<TimeAPIConfig>();
            }
            if (timeAPIConfig == null)
            {
                timeAPIConfig = new TimeAPIConfig();
            }
            return timeAPIConfig;
        }

        /// <summary>
        /// Falls back to a new instance, so tutorial code always receives an object, carrying
        /// whatever defaults the TutorialConfig constructor gives.
        /// </summary>
        private TutorialConfig SafeGet_TutorialConfig()
        {
            if (tutorialConfig == null)
            {
                tutorialConfig = GetPrototypeData<TutorialConfig>();
            }
            if (tutorialConfig == null)
            {
                tutorialConfig = new TutorialConfig();
            }
            return tutorialConfig;
        }

        /// <summary>
        /// A default made here is not written by TinyJSON encoding, since the field is excluded, so
        /// it is rebuilt after a clear rather than kept.
        /// </summary>
        private VirtualGoodsConfig SafeGet_VirtualGoodsConfig()
        {
            if (virtualGoodsConfig == null)
            {
                virtualGoodsConfig = GetPrototypeData<VirtualGoodsConfig>();
            }
            if (virtualGoodsConfig == null)
            {
                virtualGoodsConfig = new VirtualGoodsConfig();
            }
            return virtualGoodsConfig;
        }

        /// <summary>
        /// Each of the 42 fields has exactly one getter and one GetData case, and the 38 excluded
        /// fields also appear in ClearDefaultData below.
        /// </summary>
        private VisualConfig SafeGet_HeartsConfigVisualConfig()
        {
            if (visualConfig == null)
            {
                visualConfig = GetPrototypeData<VisualConfig>();
            }
            if (visualConfig == null)
            {
                visualConfig = new VisualConfig();
            }
            return visualConfig;
        }

        /// <summary>
        /// Nulls each excluded cache so the next GetData for that type goes back through
        /// GetPrototypeData. The four Include fields are not listed and keep their objects.
        /// Example: after GetData&lt;StoreConfig&gt;() has cached a default, calling this and then
        /// GetData&lt;StoreConfig&gt;() again asks GetPrototypeData first and may return a
        /// different instance.
        /// </summary>
        public override void ClearDefaultData()
        {
            // Code holding an object fetched before the clear keeps that object; only this cache
            // forgets it. Two parts of the app can therefore hold different instances of the same
            // config.
            adsConfig = null;
            aIData = null;
            animationConfig = null;
            assetManagementData = null;
            backGroundData = null;
            bannerNotificationConfig = null;
            bootstrapConfig = null;
            cardGameData = null;
            collectionConfig = null;
            dailyRewardConfig = null;
            defaultInventory = null;
            forceUpdate = null;
            gameModeConfig = null;
            gamePlayConfig = null;
            gameRewardConfig = null;
            generalConfig = null;
            localizationData = null;
            missionConfig = null;
            nECConfig = null;
            opponentAnimationConfig = null;
            opponentCharacterSet = null;
            opponentSelectConfig = null;
            overlayDialogConfig = null;
            purchaseConfig = null;
            questConfig = null;
            rateMeConfig = null;
            reshuffleData = null;
            resolutionData = null;
            reviveConfig = null;
            safeguardConfig = null;
            starMapConfig = null;
            storeConfig = null;
            storyConfig = null;
            tableTalk = null;
            timeAPIConfig = null;
            tutorialConfig = null;
            virtualGoodsConfig = null;
            // The order of these assignments does not matter. A new Exclude field added above
            // needs a matching line here, or it stays cached across clears.
            visualConfig = null;
        }
    }
}
