/*
 * Holds one persisted sub-record per game system and hands each out by type, creating it on first
 * request. Every field marked TinyJSON.Include is part of the serialized profile, while the
 * excluded name is not. GetData<T> uses TypeSwitch to match T against one case per field and runs
 * that field's SafeGet method. Each SafeGet method keeps a field that is already set, otherwise
 * tries the inherited GetPrototypeData and then falls back to a plain constructor, so a caller
 * gets a usable object as long as T has a case. Callers share the cached instances, so changes
 * they make are what a later encode writes out.
 */
namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// The generic argument IProfileData is the common type that every sub-record returned from
	/// GetData must share, since each SafeGet result is assigned to an IProfileData local.
	/// </summary>
	public class ProfileData : AbstractData<IProfileData>
	{
		/// <summary>
		/// These private fields are serialized only because of TinyJSON.Include. A field without it
		/// would start null after every load and be rebuilt by its SafeGet method.
		/// </summary>
		[TinyJSON.Include]
		private AdsViewData adsViewData;
		[TinyJSON.Include]
		private AnalyticData analyticData;
		[TinyJSON.Include]
		private BannerData bannerData;
		[TinyJSON.Include]
		private LanvaTia.GameKit.Chronos.CloudTimeManager cloudTimeManager;
		[TinyJSON.Include]
		private LanvaTia.GameKit.Collection.CollectionInventory collectionInventory;
		[TinyJSON.Include]
		private LanvaTia.App.VirtualCurrency.CurrencyLocalData currencyLocalData;
		[TinyJSON.Include]
		private Adventures.Cutscene.CutsceneCached cutsceneCached;
		[TinyJSON.Include]
		private LanvaTia.GameKit.Achievement.Mission.MissionInventory missionInventory;
		[TinyJSON.Include]
		private OpponentSelectData opponentSelectData;
		[TinyJSON.Include]
		private OpponentSelectDataCheat opponentSelectDataCheat;
		[TinyJSON.Include]
		private PlayerInventory playerInventory;
		[TinyJSON.Include]
		private PlayerRecordData playerRecordData;
		[TinyJSON.Include]
		private ProfileCardTheme profileCardTheme;
		[TinyJSON.Include]
		private ProfileTableTalk profileTableTalk;
		[TinyJSON.Include]
		private LanvaTia.GameKit.QuestSystem.Core.QuestInventory questInventory;
		[TinyJSON.Include]
		private RateMeData rateMeData;
		[TinyJSON.Include]
		private LanvaTia.GameKit.RewardSystem.RewardAnimationCacheInventory rewardAnimationCacheInventory;
		[TinyJSON.Include]
		private SafeguardData safeguardData;
		[TinyJSON.Include]
		private LanvaTia.GameKit.Chronos.TimeManager timeManager;
		[TinyJSON.Include]
		private LanvaTia.TrickBasedCardGame.TrickBasedCardGameSaveData trickBasedCardGameSaveData;
		[TinyJSON.Include]
		private LanvaTia.GameKit.StarMap.UserStarMap userStarMap;
		/// <summary>
		/// Last persisted field. A new sub-record needs a field here with Include, a TypeSwitch
		/// case in GetData, and a SafeGet method. If its contents use new element or collection
		/// types, it also needs the matching Support calls below.
		/// </summary>
		[TinyJSON.Include]
		private UserStore userStore;

		/// <summary>
		/// do not remove this method.
		/// this methid help to "assure" that aot generator will generate code
		/// for type that related to reflection usage but not apparently directly used in code.
		/// parameter type must be able to deserialize to json
		/// each type only need one
		/// </summary>
		[UnityEngine.Scripting.Preserve]
		private void SupportTypesForAOT()
		{
			// Scalar and class registrations come first. They cover the element types that appear
			// inside the included fields, down to primitives such as long, bool and char.
			TinyJSON.JSON.SupportDecodeType<AdPlaySessionData>();
			TinyJSON.JSON.SupportDecodeType<long>();
			TinyJSON.JSON.SupportDecodeType<System.DateTimeOffset>();
			TinyJSON.JSON.SupportDecodeType<bool>();
			TinyJSON.JSON.SupportDecodeType<string>();
			TinyJSON.JSON.SupportDecodeType<RateMeData.State>();
			TinyJSON.JSON.SupportDecodeType<int>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.RoundSaveData>();
			TinyJSON.JSON.SupportDecodeType<float>();
			TinyJSON.JSON.SupportDecodeType<AnalyticData.MissionMeta>();
			TinyJSON.JSON.SupportDecodeType<ProfileBanner>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Chronos.Data.CloudTimeUnit>();
			TinyJSON.JSON.SupportDecodeType<System.DateTime>();
			TinyJSON.JSON.SupportDecodeType<System.DayOfWeek>();
			TinyJSON.JSON.SupportDecodeType<System.TimeSpan>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Collection.Model.CollectionInventoryItem>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Collection.Model.CollectionType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.App.VirtualCurrency.CurrencyLocalData.CurrencyObjectData>();
			TinyJSON.JSON.SupportDecodeType<Adventures.Cutscene.CutsceneConfiguration>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Achievement.BaseAchievement>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Achievement.AchievementMeta>();
			TinyJSON.JSON.SupportDecodeType<ChoosenOpponent>();
			TinyJSON.JSON.SupportDecodeType<InventoryItem>();
			TinyJSON.JSON.SupportDecodeType<char>();
			TinyJSON.JSON.SupportDecodeType<ProfileTableTalkGroup>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.QuestSystem.Core.Model.QuestSaveModel>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.QuestSystem.Core.Model.GraphStateSaveModel>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.RewardSystem.BundleRewardGiveType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Chronos.Data.TimeUnit>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.TeamSaveData>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.PlayerSaveData>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.TeamScore>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.StarMap.UserConstellation>();
			TinyJSON.JSON.SupportDecodeType<System.DateTimeKind>();
			TinyJSON.JSON.SupportDecodeType<double>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Collection.Model.CollectionItem>();
			TinyJSON.JSON.SupportDecodeType<LocalizeSetting>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Achievement.BaseAchievementProperties>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Achievement.Mission.MissionType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.VirtualGoods.RarityType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.VirtualGoods.UsageType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.VirtualGoods.GameItemType>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.VirtualGoods.GameItemMeta>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.RewardSystem.BundleCacheAnimationData>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.Bid>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.TrickBasedCardGame.Team.TeamType>();
			TinyJSON.JSON.SupportDecodeType<Adventures.Cutscene.ConversationProfile>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.Achievement.Mission.MissionLocalizedParams>();
			TinyJSON.JSON.SupportDecodeType<ProfileTableTalkMessage>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.QuestSystem.Core.Model.StateActionSaveModel>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.CardEngine.Suit>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.QuestSystem.Graph.Action.NarrativeCharPosAction>();
			TinyJSON.JSON.SupportDecodeType<LanvaTia.GameKit.RewardSystem.RewardCacheAnimationData>();
			// Registering object lets values typed as object be decoded, as used by the
			// string-to-object dictionary registered at the end.
			TinyJSON.JSON.SupportDecodeType<object>();
			// List<T> is a separate closed generic type, so each list element type is registered
			// here even though the element type was already registered above.
			TinyJSON.JSON.SupportDecodeList<LanvaTia.App.VirtualCurrency.CurrencyLocalData.CurrencyObjectData>();
			TinyJSON.JSON.SupportDecodeList<Adventures.Cutscene.CutsceneConfiguration>();
			TinyJSON.JSON.SupportDecodeList<string>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.Achievement.BaseAchievement>();
			TinyJSON.JSON.SupportDecodeList<ProfileTableTalkGroup>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.QuestSystem.Core.Model.QuestSaveModel>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.TrickBasedCardGame.TeamSaveData>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.TrickBasedCardGame.RoundSaveData>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.TrickBasedCardGame.TeamScore>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.StarMap.UserConstellation>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.Collection.Model.CollectionItem>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.RewardSystem.BundleCacheAnimationData>();
			TinyJSON.JSON.SupportDecodeList<Adventures.Cutscene.ConversationProfile>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.Achievement.Mission.MissionLocalizedParams>();
			TinyJSON.JSON.SupportDecodeList<ProfileTableTalkMessage>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.QuestSystem.Core.Model.StateActionSaveModel>();
			TinyJSON.JSON.SupportDecodeList<int>();
			TinyJSON.JSON.SupportDecodeList<LanvaTia.GameKit.RewardSystem.RewardCacheAnimationData>();
			// Arrays are registered apart from lists, for the element types that some saved data
			// stores as arrays rather than lists.
			TinyJSON.JSON.SupportDecodeArray<LanvaTia.GameKit.Collection.Model.CollectionInventoryItem>();
			TinyJSON.JSON.SupportDecodeArray<LanvaTia.GameKit.Achievement.BaseAchievement>();
			TinyJSON.JSON.SupportDecodeArray<LanvaTia.GameKit.QuestSystem.Core.Model.QuestSaveModel>();
			// Each dictionary shape is registered with its exact key and value types. A string key
			// and an int key with the same value type would be two separate entries.
			TinyJSON.JSON.SupportDecodeDictionary<string, AnalyticData.MissionMeta>();
			TinyJSON.JSON.SupportDecodeDictionary<string, ProfileBanner>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.Chronos.Data.CloudTimeUnit>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.Collection.Model.CollectionInventoryItem>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.Achievement.BaseAchievement>();
			TinyJSON.JSON.SupportDecodeDictionary<int, ChoosenOpponent>();
			TinyJSON.JSON.SupportDecodeDictionary<string, InventoryItem>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.QuestSystem.Core.Model.QuestSaveModel>();
			// The value type here is itself a List<BundleCacheAnimationData>. That list shape is
			// registered on its own in the list group above, and the dictionary shape is
			// registered here.
			TinyJSON.JSON.SupportDecodeDictionary<LanvaTia.GameKit.RewardSystem.BundleRewardGiveType, System.Collections.Generic.List<LanvaTia.GameKit.RewardSystem.BundleCacheAnimationData>>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.Chronos.Data.TimeUnit>();
			TinyJSON.JSON.SupportDecodeDictionary<int, LanvaTia.TrickBasedCardGame.PlayerSaveData>();
			TinyJSON.JSON.SupportDecodeDictionary<string, LanvaTia.GameKit.Achievement.BaseAchievementProperties>();
			TinyJSON.JSON.SupportDecodeDictionary<int, LanvaTia.TrickBasedCardGame.Bid>();
			TinyJSON.JSON.SupportDecodeDictionary<int, int>();
			TinyJSON.JSON.SupportDecodeDictionary<string, string>();
			TinyJSON.JSON.SupportDecodeDictionary<string, object>();
		}
		
		/// <summary>
		/// Excluded from JSON, so it is not stored with the profile and does not survive an encode
		/// and decode.
		/// </summary>
		[TinyJSON.Exclude]
		public string name;

		/// <summary>
		/// The constructor leaves every sub-record field null. Each one is filled either by
		/// decoding saved JSON or on first request through GetData.
		/// </summary>
		public ProfileData()
		{
		}

		/// <summary>
		/// Gives out the single cached instance of the requested sub-record type. For example, two
		/// calls to GetData&lt;RateMeData&gt;() return the same object, because the first call
		/// stores it in rateMeData and the second finds it set.
		/// </summary>
		public override T GetData<T>()
		{
			// This starts as null so that a type with no matching case reaches the final cast as a
			// null reference.
			IProfileData data = null;
			// Each case delegate only assigns data. The actual lookup or creation happens in the
			// SafeGet method, so that method is the only place that writes the field.
			TypeSwitch.Do(typeof(T),
				TypeSwitch.Case<AdsViewData>(
					() => { 
						data = SafeGet_AdsViewData(); 
					}),
				TypeSwitch.Case<AnalyticData>(
					() => { 
						data = SafeGet_AnalyticData(); 
					}),
				TypeSwitch.Case<BannerData>(
					() => { 
						data = SafeGet_BannerData(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.Chronos.CloudTimeManager>(
					() => { 
						data = SafeGet_LanvaTiaGameKitChronosCloudTimeManager(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.Collection.CollectionInventory>(
					() => { 
						data = SafeGet_LanvaTiaGameKitCollectionCollectionInventory(); 
					}),
				TypeSwitch.Case<LanvaTia.App.VirtualCurrency.CurrencyLocalData>(
					() => { 
						data = SafeGet_LanvaTiaAppVirtualCurrencyCurrencyLocalData(); 
					}),
				TypeSwitch.Case<Adventures.Cutscene.CutsceneCached>(
					() => { 
						data = SafeGet_AdventuresCutsceneCutsceneCached(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.Achievement.Mission.MissionInventory>(
					() => { 
						data = SafeGet_LanvaTiaGameKitAchievementMissionMissionInventory(); 
					}),
				TypeSwitch.Case<OpponentSelectData>(
					() => { 
						data = SafeGet_OpponentSelectData(); 
					}),
				TypeSwitch.Case<OpponentSelectDataCheat>(
					() => { 
						data = SafeGet_OpponentSelectDataCheat(); 
					}),
				TypeSwitch.Case<PlayerInventory>(
					() => { 
						data = SafeGet_PlayerInventory(); 
					}),
				TypeSwitch.Case<PlayerRecordData>(
					() => { 
						data = SafeGet_PlayerRecordData(); 
					}),
				TypeSwitch.Case<ProfileCardTheme>(
					() => { 
						data = SafeGet_ProfileCardTheme(); 
					}),
				TypeSwitch.Case<ProfileTableTalk>(
					() => { 
						data = SafeGet_ProfileTableTalk(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.QuestSystem.Core.QuestInventory>(
					() => { 
						data = SafeGet_LanvaTiaGameKitQuestSystemCoreQuestInventory(); 
					}),
				TypeSwitch.Case<RateMeData>(
					() => { 
						data = SafeGet_RateMeData(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.RewardSystem.RewardAnimationCacheInventory>(
					() => { 
						data = SafeGet_LanvaTiaGameKitRewardSystemRewardAnimationCacheInventory(); 
					}),
				TypeSwitch.Case<SafeguardData>(
					() => { 
						data = SafeGet_SafeguardData(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.Chronos.TimeManager>(
					() => { 
						data = SafeGet_LanvaTiaGameKitChronosTimeManager(); 
					}),
				TypeSwitch.Case<LanvaTia.TrickBasedCardGame.TrickBasedCardGameSaveData>(
					() => { 
						data = SafeGet_LanvaTiaTrickBasedCardGameTrickBasedCardGameSaveData(); 
					}),
				TypeSwitch.Case<LanvaTia.GameKit.StarMap.UserStarMap>(
					() => { 
						data = SafeGet_LanvaTiaGameKitStarMapUserStarMap(); 
					}),
				TypeSwitch.Case<UserStore>(
					() => { 
						data = SafeGet_UserStore(); 
					}),
				TypeSwitch.Default(() => { data = null; }));

			// Casting through object lets an IProfileData value be returned as the generic T. The
			// case chosen by TypeSwitch decides that the runtime object has type T.
			return (T)(object)data;
		}

		/// <summary>
		/// Takes the field if set, then the inherited prototype, then a new instance. All SafeGet
		/// methods below follow the same three steps and differ only in field and type.
		/// </summary>
		private AdsViewData SafeGet_AdsViewData()
		{
			// The prototype is consulted only while the field is null. A field decoded from saved
			// JSON, or filled by an earlier call, is never replaced by the prototype.
			if (adsViewData == null)
			{
				// The result is written straight into the field. Whatever GetPrototypeData
				// returns, including null, is kept and checked by the next step.
				adsViewData = GetPrototypeData<AdsViewData>();
			}
			// This second check is separate from the first so that a null prototype also falls
			// through to the default constructor. It covers both a fresh profile and a type with
			// no prototype.
			if (adsViewData == null)
			{
				adsViewData = new AdsViewData();
			}
			// The returned reference is the stored field itself. Changes a caller makes to it are
			// held by this profile and included when it is encoded.
			return adsViewData;
		}

		/// <summary>
		/// Same three steps as SafeGet_AdsViewData, for analyticData.
		/// </summary>
		private AnalyticData SafeGet_AnalyticData()
		{
			if (analyticData == null)
			{
				analyticData = GetPrototypeData<AnalyticData>();
			}
			if (analyticData == null)
			{
				analyticData = new AnalyticData();
			}
			return analyticData;
		}

		private BannerData SafeGet_BannerData()
		{
			if (bannerData == null)
			{
				bannerData = GetPrototypeData<BannerData>();
			}
			if (bannerData == null)
			{
				bannerData = new BannerData();
			}
			return bannerData;
		}

		/// <summary>
		/// The fully qualified CloudTimeManager is resolved exactly like the simpler types. The
		/// field, the prototype request and the constructor all use the same type.
		/// </summary>
		private LanvaTia.GameKit.Chronos.CloudTimeManager SafeGet_LanvaTiaGameKitChronosCloudTimeManager()
		{
			if (cloudTimeManager == null)
			{
				cloudTimeManager = GetPrototypeData<LanvaTia.GameKit.Chronos.CloudTimeManager>();
			}
			if (cloudTimeManager == null)
			{
				cloudTimeManager = new LanvaTia.GameKit.Chronos.CloudTimeManager();
			}
			return cloudTimeManager;
		}

		private LanvaTia.GameKit.Collection.CollectionInventory SafeGet_LanvaTiaGameKitCollectionCollectionInventory()
		{
			if (collectionInventory == null)
			{
				collectionInventory = GetPrototypeData<LanvaTia.GameKit.Collection.CollectionInventory>();
			}
			if (collectionInventory == null)
			{
				collectionInventory = new LanvaTia.GameKit.Collection.CollectionInventory();
			}
			return collectionInventory;
		}

		private LanvaTia.App.VirtualCurrency.CurrencyLocalData SafeGet_LanvaTiaAppVirtualCurrencyCurrencyLocalData()
		{
			if (currencyLocalData == null)
			{
				currencyLocalData = GetPrototypeData<LanvaTia.App.VirtualCurrency.CurrencyLocalData>();
			}
			if (currencyLocalData == null)
			{
				currencyLocalData = new LanvaTia.App.VirtualCurrency.CurrencyLocalData();
			}
			return currencyLocalData;
		}

		/// <summary>
		/// Same pattern for cutsceneCached. Once set, the field is kept for this profile's lifetime
		/// unless decoding replaces the whole object.
		/// </summary>
		private Adventures.Cutscene.CutsceneCached SafeGet_AdventuresCutsceneCutsceneCached()
		{
			if (cutsceneCached == null)
			{
				cutsceneCached = GetPrototypeData<Adventures.Cutscene.CutsceneCached>();
			}
			if (cutsceneCached == null)
			{
				cutsceneCached = new Adventures.Cutscene.CutsceneCached();
			}
			return cutsceneCached;
		}

		private LanvaTia.GameKit.Achievement.Mission.MissionInventory SafeGet_LanvaTiaGameKitAchievementMissionMissionInventory()
		{
			if (missionInventory == null)
			{
				missionInventory = GetPrototypeData<LanvaTia.GameKit.Achievement.Mission.MissionInventory>();
			}
			if (missionInventory == null)
			{
				missionInventory = new LanvaTia.GameKit.Achievement.Mission.MissionInventory();
			}
			return missionInventory;
		}

		private OpponentSelectData SafeGet_OpponentSelectData()
		{
			if (opponentSelectData == null)
			{
				opponentSelectData = GetPrototypeData<OpponentSelectData>();
			}
			if (opponentSelectData == null)
			{
				opponentSelectData = new OpponentSelectData();
			}
			return opponentSelectData;
		}

		/// <summary>
		/// Same pattern for opponentSelectDataCheat. It has its own field and case, separate from
		/// opponentSelectData, so the two are cached and serialized independently.
		/// </summary>
		private OpponentSelectDataCheat SafeGet_OpponentSelectDataCheat()
		{
			if (opponentSelectDataCheat == null)
			{
				opponentSelectDataCheat = GetPrototypeData<OpponentSelectDataCheat>();
			}
			if (opponentSelectDataCheat == null)
			{
				opponentSelectDataCheat = new OpponentSelectDataCheat();
			}
			return opponentSelectDataCheat;
		}

		private PlayerInventory SafeGet_PlayerInventory()
		{
			if (playerInventory == null)
			{
				playerInventory = GetPrototypeData<PlayerInventory>();
			}
			if (playerInventory == null)
			{
				playerInventory = new PlayerInventory();
			}
			return playerInventory;
		}

		private PlayerRecordData SafeGet_PlayerRecordData()
		{
			if (playerRecordData == null)
			{
				playerRecordData = GetPrototypeData<PlayerRecordData>();
			}
			if (playerRecordData == null)
			{
				playerRecordData = new PlayerRecordData();
			}
			return playerRecordData;
		}

		private ProfileCardTheme SafeGet_ProfileCardTheme()
		{
			if (profileCardTheme == null)
			{
				profileCardTheme = GetPrototypeData<ProfileCardTheme>();
			}
			if (profileCardTheme == null)
			{
				profileCardTheme = new ProfileCardTheme();
			}
			return profileCardTheme;
		}

		private ProfileTableTalk SafeGet_ProfileTableTalk()
		{
			if (profileTableTalk == null)
			{
				profileTableTalk = GetPrototypeData<ProfileTableTalk>();
			}
			if (profileTableTalk == null)
			{
				profileTableTalk = new ProfileTableTalk();
			}
			return profileTableTalk;
		}

		private LanvaTia.GameKit.QuestSystem.Core.QuestInventory SafeGet_LanvaTiaGameKitQuestSystemCoreQuestInventory()
		{
			if (questInventory == null)
			{
				questInventory = GetPrototypeData<LanvaTia.GameKit.QuestSystem.Core.QuestInventory>();
			}
			if (questInventory == null)
			{
				questInventory = new LanvaTia.GameKit.QuestSystem.Core.QuestInventory();
			}
			return questInventory;
		}

		/// <summary>
		/// Same pattern for rateMeData. On a fresh profile the first call sets the field from the
		/// prototype if there is one, otherwise from new RateMeData(), and later calls skip both
		/// steps.
		/// </summary>
		private RateMeData SafeGet_RateMeData()
		{
			if (rateMeData == null)
			{
				rateMeData = GetPrototypeData<RateMeData>();
			}
			if (rateMeData == null)
			{
				rateMeData = new RateMeData();
			}
			return rateMeData;
		}

		private LanvaTia.GameKit.RewardSystem.RewardAnimationCacheInventory SafeGet_LanvaTiaGameKitRewardSystemRewardAnimationCacheInventory()
		{
			if (rewardAnimationCacheInventory == null)
			{
				rewardAnimationCacheInventory = GetPrototypeData<LanvaTia.GameKit.RewardSystem.RewardAnimationCacheInventory>();
			}
			if (rewardAnimationCacheInventory == null)
			{
				rewardAnimationCacheInventory = new LanvaTia.GameKit.RewardSystem.RewardAnimationCacheInventory();
			}
			return rewardAnimationCacheInventory;
		}

		private SafeguardData SafeGet_SafeguardData()
		{
			if (safeguardData == null)
			{
				safeguardData = GetPrototypeData<SafeguardData>();
			}
			if (safeguardData == null)
			{
				safeguardData = new SafeguardData();
			}
			return safeguardData;
		}

		private LanvaTia.GameKit.Chronos.TimeManager SafeGet_LanvaTiaGameKitChronosTimeManager()
		{
			if (timeManager == null)
			{
				timeManager = GetPrototypeData<LanvaTia.GameKit.Chronos.TimeManager>();
			}
			if (timeManager == null)
			{
				timeManager = new LanvaTia.GameKit.Chronos.TimeManager();
			}
			return timeManager;
		}

		/// <summary>
		/// Same pattern for the card game save data. Its nested round, team, player, bid and score
		/// types rely on the registrations in SupportTypesForAOT when it is decoded.
		/// </summary>
		private LanvaTia.TrickBasedCardGame.TrickBasedCardGameSaveData SafeGet_LanvaTiaTrickBasedCardGameTrickBasedCardGameSaveData()
		{
			if (trickBasedCardGameSaveData == null)
			{
				trickBasedCardGameSaveData = GetPrototypeData<LanvaTia.TrickBasedCardGame.TrickBasedCardGameSaveData>();
			}
			if (trickBasedCardGameSaveData == null)
			{
				trickBasedCardGameSaveData = new LanvaTia.TrickBasedCardGame.TrickBasedCardGameSaveData();
			}
			return trickBasedCardGameSaveData;
		}

		private LanvaTia.GameKit.StarMap.UserStarMap SafeGet_LanvaTiaGameKitStarMapUserStarMap()
		{
			if (userStarMap == null)
			{
				userStarMap = GetPrototypeData<LanvaTia.GameKit.StarMap.UserStarMap>();
			}
			if (userStarMap == null)
			{
				userStarMap = new LanvaTia.GameKit.StarMap.UserStarMap();
			}
			return userStarMap;
		}

		/// <summary>
		/// Same pattern for userStore. It is the last case before the default in GetData.
		/// </summary>
		private UserStore SafeGet_UserStore()
		{
			if (userStore == null)
			{
				userStore = GetPrototypeData<UserStore>();
			}
			if (userStore == null)
			{
				userStore = new UserStore();
			}
			return userStore;
		}
		/// <summary>
		/// Overrides the base member with an empty body. Calling it leaves every cached sub-record
		/// and the name field as they are.
		/// </summary>
		public override void ClearDefaultData()
		{
			
		}
	}
}
