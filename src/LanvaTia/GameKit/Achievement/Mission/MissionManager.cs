/*
 * Runs the side-mission loop for the current profile. When a profile loads, it rebuilds the
 * mission catalogue from config; once the player owns feature_side_missions, it aims to keep
 * NumActiveMission missions unfinished. Each UpdateMission pays out and removes completed
 * missions, then rolls weighted replacements that avoid active names, active tiers and
 * filtered-out missions. It places them in the numbered slots of MissionRewardManager, registers
 * them for tracking and saves the profile. It also builds localized descriptions containing the
 * target number and a singular or plural unit word.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement.UnlockSystem;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.StarMap;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class MissionManager : AbstractGameSystem
    {
        /// <summary>
        /// Integer localization keys passed to the int overload of GetString. Each pair is the
        /// singular and plural form used by ReplaceMissionDescriptionPluralForm.
        /// </summary>
        private const int LocalizeKeyMatch = -1525715575;
        private const int LocalizeKeyMatchPlural = -1628816393;
        private const int LocalizeKeyTime = 1890662025;
        private const int LocalizeKeyTimePlural = -1519019254;
        private const int LocalizeKeyGem = 1862091795;
        private const int LocalizeKeyGemPlural = 1890270912;
        private const int LocalizeKeyStar = 1890642446;
        private const int LocalizeKeyStarPlural = -1519626203;
        private const int LocalizeKeyChest = -1534756155;
        private const int LocalizeKeyChestPlural = -332800434;

        /// <summary>
        /// Loaded from the profile in Initialize and null until then, so any method that uses it
        /// needs Initialize to have run.
        /// </summary>
        private MissionInventory _activeMissions;
        private MissionDatabase _database = new MissionDatabase();
        private MissionFilter _missionFilter;

        /// <summary>
        /// Names and tiers excluded from the next roll. UpdateMission rebuilds them each time, and
        /// each successful roll and MissionFilter add to them.
        /// </summary>
        private List<string> _currentActiveMissionNames = new List<string>();
        private List<int> _currentActiveMissionTier = new List<int>();
        private MissionRewardManager _missionRewardManager = new MissionRewardManager();

        /// <summary>
        /// How many missions should be unfinished at once. It is also the number of slots
        /// MissionRewardManager creates in Initialize.
        /// </summary>
        private int _numActiveMission;

        [Inject]
        private GameData _gameData;
        [Inject]
        private AchievementManager _achievable;
        [Inject]
        private PlayerStorage _playerStorage;
        [Inject]
        private LocalizationManager _localizationManager;
        [Inject]
        private RewardManager _rewardManager;
        [Inject]
        private GameItemDatabase _itemDatabase;
        [Inject]
        private AnalyticManager _analytic;
        [Inject]
        private StarMapSystem _starMap;

        public string LocalizationGroupKey;

        /// <summary>
        /// Set by Initialize. ForceUpdateProgress does nothing before then.
        /// </summary>
        private bool _hasInitialize = false;

        public int NumActiveMission
        {
            get { return _numActiveMission; }
        }

        public MissionRewardManager RewardManager
        {
            get { return _missionRewardManager; }
        }

        private void Start()
        {
            // Mission setup waits for profile data. OnProfileLoaded rebuilds everything on each
            // load.
            _gameData.OnProfileDataLoaded += OnProfileLoaded;
            _gameData.OnPrepareSwitchProfileData += OnSwitchProfile;
        }

        private void OnSwitchProfile()
        {
            // Only a player who owns the feature item gets a mission update here.
            if (_playerStorage.CheckPurchaseItem("feature_side_missions"))
            {
                this.UpdateMission();
            }
        }

        private void OnProfileLoaded()
        {
            // Rebuilds the catalogue from config on each profile load. AddMission enables each
            // mission only if it is Active.
            MissionConfig config = _gameData.GetGlobalData<MissionConfig>();
            _database.ClearCollection();
            config.mission.ForEach(_database.AddMission);
            LocalizationGroupKey = config.LocalizationGroupKey;
            // ReloadData runs first so the count and the filter exist. Initialize then sets the
            // count again.
            ReloadData(config.NumActiveMission);
            this.Initialize(_numActiveMission);
        }

        public void ReloadData(int numActiveMission)
        {
            _numActiveMission = numActiveMission;
            _missionFilter = new MissionFilter(_database, _playerStorage);
        }

        /// <summary>
        /// Needs ReloadData or a profile load first, because it reads the database and the
        /// profile's MissionInventory.
        /// </summary>
        public void Initialize(int numActiveMission)
        {
            _hasInitialize = true;

            _numActiveMission = numActiveMission;
            _activeMissions = _gameData.GetProfileData<MissionInventory>();

            // Without the feature nothing is set up, and the manager waits for the item to arrive
            // through OnFeatureAdded.
            if (_playerStorage.CheckPurchaseItem("feature_side_missions"))
            {
                // Slots are reset to numActiveMission empty entries before UpdateMission fills
                // them.
                RewardManager.Initialize(numActiveMission);
                _missionFilter = new MissionFilter(_database, _playerStorage);
                //remove completed mission from achievable listener if there is any
                _achievable.Cleanup();

                // The database is rebuilt from config, so missions enabled at runtime are
                // re-enabled from the saved names.
                foreach (string missionName in _activeMissions.enableMissionId)
                {
                    _database.EnableMissionByName(missionName);
                }

                this.UpdateMission();
            }
            else
            {
                _playerStorage.Inventory.OnItemUpdate += OnFeatureAdded;
            }
        }

        /// <summary>
        /// Retries Initialize when the feature item appears in an inventory update, then
        /// unsubscribes.
        /// </summary>
        private void OnFeatureAdded(InventoryItem item, float addedQuantity)
        {
            if (item.ItemId == "feature_side_missions")
            {
                this.Initialize(_numActiveMission);
                _playerStorage.Inventory.OnItemUpdate -= OnFeatureAdded;
            }
        }
        
        public void RemoveMission(BaseAchievement mission)
        {
            _activeMissions.RemoveMission(mission);
            int indexSlot = -1;
            foreach (KeyValuePair<int, BaseAchievement> slot in _missionRewardManager.ActiveMission)
            {
                if (slot.Value != null && slot.Value.Name == mission.Name)
                {
                    indexSlot = slot.Key;
                    break;
                }
            }

            // If no slot holds the mission, index -1 is passed, and a missing key is left alone.
            // A found slot is set to null, so the slot count stays.
            _missionRewardManager.RemoveMissionAtSlot(indexSlot);
        }

        /// <summary>
        /// Order matters. Completed missions are paid and moved out of their slots before they
        /// leave the inventory. The filter and the rolls run after the removal, so the unfinished
        /// count is current. The profile is saved last.
        /// </summary>
        public void UpdateMission()
        {
            //Get all mission
            BaseAchievement[] currentMissions = _activeMissions.GetAllMission;
            // index is the mission's position in the inventory's enumeration, and it also serves
            // as its slot number.
            int index = 0;

            _currentActiveMissionNames.Clear();
            _currentActiveMissionTier.Clear();

            //Clear active mission
            _missionRewardManager.ClearActiveMission();

            //Update completed mission name
            foreach (BaseAchievement mission in currentMissions)
            {
                // Every current mission, completed or not, goes into the exclusion lists, so no
                // roll in this update can pick it again.
                _currentActiveMissionNames.Add(mission.Name);
                _currentActiveMissionTier.Add(mission.Tier);
                _missionRewardManager.AddMissionToSlot(index, mission);
                index++;
            }

            index = 0;
            //Check for completed mission
            foreach (BaseAchievement mission in currentMissions)
            {
                // CompleteMission indexes the slot directly, so index must be below the slot count
                // set in Initialize.
                if (mission.Completed)
                {
                    //move to completed mission slot
                    _missionRewardManager.CompleteMission(index);

                    //Get reward
                    RewardBundle bundle = _rewardManager.GetBundle(mission.Metadata.RewardId);

                    // Only chest bundles are granted and queued for animation here. A missing or
                    // non-chest bundle skips both the grant and the analytics event.
                    if(bundle != null && bundle.IsChest)
                    {
                        List<Reward> receivedReward = _playerStorage.AddRewardBundle(bundle.BundleId, "side mission reward");

                        //since we use queue for show complete animation, we push the complete mission first
                        ChestAnimationInfo info = new ChestAnimationInfo();
                        info.rewardBundle = bundle;
                        info.rewards = receivedReward;
                        _rewardManager.CacheChestForAnimation(BundleRewardGiveType.SIDE_MISSION_SEQUENCE, info);

                        // An empty string is sent if the chest gave no rewards.
                        string missionReward = string.Join(",", receivedReward.Select(x => x.RewardId).ToArray());
                        //Send analytic
                        AnalyticData analyticData = _gameData.GetProfileData<AnalyticData>();
                        SafeguardData safeguardData = _gameData.GetProfileData<SafeguardData>();
                        // Matches played since the mission started, using the start match recorded
                        // by CreateMission. For example, 42 played now minus a start at 37 gives
                        // 5.
                        int matchFinish = safeguardData.playedMatchNumber - analyticData.GetMissionMeta(mission.Name).startAtMatch;
						
						// The slot is sent one-based, so the mission in slot 0 reports 1.
						_analytic.SendAnalyticsEvent("smc", mission.Name, (index + 1).ToString(), missionReward, matchFinish);
                    }

                    Mission missionData = _database.GetMissionWithName(mission.Name);
                    if(missionData != null && missionData.OneTimeComplete)
                    {
                        _activeMissions.completedOnetimeMissionId.Add(missionData.Name);
                    }

                    // Freeing the tier lets a replacement of the same tier be rolled, while the
                    // name stays excluded for this update.
                    _currentActiveMissionTier.Remove(mission.Tier);
                }
                
                index++;
            }


            //Remove all completed mission
            _activeMissions.RemoveCompletedMissionFromActive();

            //Roll new mission
            currentMissions = _activeMissions.GetAllMission;

            // Zero or a negative value means no roll. For example, 3 wanted and 1 unfinished gives
            // 2 rolls.
            int numNewMission = this.NumActiveMission - _activeMissions.UnfinishMissionCount();
            // Appends the filter results to the same name list that RollForActiveMission excludes.
            _missionFilter.Filter(ref _currentActiveMissionNames, _activeMissions.completedOnetimeMissionId);

            for (int i = 0; i < numNewMission; i++)
            {

                Mission roll = RollForActiveMission();
                // A null roll means no candidate was left, and the slot stays empty until the
                // final pass below.
                if (roll != null)
                {
                    BaseAchievement achievement = MissionFactory.CreateMission(roll, OnGetCurrentMissionTarget, LocalizationGroupKey);
                    _activeMissions.AddMission(achievement);
                    // AddActiveMission puts the new mission in the first empty slot. If no slot is
                    // free, the mission is not placed in one.
                    _missionRewardManager.AddActiveMission(achievement);
                }
            }
            
            //move active mission to active slot
            int slotIndex = 0;
            Dictionary<int, BaseAchievement> missionSlot = _missionRewardManager.ActiveMission;
            // Registers every active mission for tracking, then fills any slot that is still empty
            // with the mission at the same enumeration position.
            foreach (BaseAchievement mission in _activeMissions.GetAllMission)
            {
                _achievable.TrackAchievement(mission);

                if (missionSlot.ContainsKey(slotIndex) && missionSlot[slotIndex] == null)
                {
                    _missionRewardManager.AddMissionToSlot(slotIndex, mission);
                }

                slotIndex++;
            }

            //Save Data
            _gameData.SaveProfileData();
        }

        /// <summary>
        /// Repeats only the final slot-filling pass of UpdateMission, with no rolling, tracking or
        /// saving.
        /// </summary>
        public void RefreshDataForDisplay()
        {
            int slotIndex = 0;
            Dictionary<int, BaseAchievement> missionSlot = _missionRewardManager.ActiveMission;
            foreach (BaseAchievement mission in _activeMissions.GetAllMission)
            {
                if (missionSlot.ContainsKey(slotIndex) && missionSlot[slotIndex] == null)
                {
                    _missionRewardManager.AddMissionToSlot(slotIndex, mission);
                }

                slotIndex++;
            }
        }

        /// <summary>
        /// Adds a given mission directly, bypassing rolls and filters, then places all missions
        /// again into the first free slots in enumeration order.
        /// </summary>
        public void CreateMission(Mission missionData)
        {
            BaseAchievement achievement = MissionFactory.CreateMission(missionData, OnGetCurrentMissionTarget, LocalizationGroupKey);
            _activeMissions.AddMission(achievement);

            _missionRewardManager.ClearActiveMission();
            foreach (BaseAchievement mission in _activeMissions.GetAllMission)
            {
                _achievable.TrackAchievement(mission);
                _missionRewardManager.AddActiveMission(mission);
            }

            _gameData.SaveProfileData();

            // If the achievement got no slot, FirstOrDefault returns a default pair, and key 0 is
            // reported.
            KeyValuePair<int, BaseAchievement> selectedSlot = _missionRewardManager.ActiveMission.FirstOrDefault(x => x.Value == achievement);

            _analytic.SendAnalyticsEvent("sms", achievement.Name, selectedSlot.Key, string.Empty, string.Empty);

            AnalyticData analyticData = _gameData.GetProfileData<AnalyticData>();
            SafeguardData safeguardData = _gameData.GetProfileData<SafeguardData>();
            // Records the start match that UpdateMission later subtracts when the mission
            // completes.
            analyticData.SetMissionStart(achievement.Name, safeguardData.playedMatchNumber);
        }

        /// <summary>
        /// Callback for MissionFactory that sets meta.Current. For ReachStarLevel it returns the
        /// star map level in progress; for every other type it returns 0.
        /// </summary>
        protected float OnGetCurrentMissionTarget(MissionType type)
        {
            if (type == MissionType.ReachStarLevel)
            {
                return _starMap.InProcessLevel;
            }
            return 0f;
        }

        public MissionDatabase Database
        {
            get { return _database; }
        }

        public MissionInventory ActiveMissions
        {
            get { return _activeMissions; }
        }
        
        /// <summary>
        /// Makes a weighted pick from the enabled missions minus the excluded names and tiers. Each
        /// candidate in turn is taken with chance weight divided by the weight still left; on a
        /// miss, or when the name is already active, its weight leaves the total. For example,
        /// weights 2, 3 and 5 sum to 10: the first is taken if the draw is at most 2, else the
        /// total drops to 8 and the second is taken if the draw is at most 3, else the last is
        /// always taken. Returns null when no candidate is left.
        /// </summary>
        protected Mission RollForActiveMission()
        {
            // Copied because Filter removes from the list it receives, and the enabled list is the
            // database's live list.
            List<Mission> availableMission = new List<Mission>(this.Database.GetEnableMissions);
            this.Database.Filter(ref availableMission, _currentActiveMissionNames, _currentActiveMissionTier);

            Mission selectedMission = null;
            float maxWeight = 0;
            foreach (Mission mission in availableMission)
            {
                maxWeight += mission.Weight;
            }

            foreach (Mission mission in availableMission)
            {
                // Random.value lies in [0, 1], so val lies in [0, maxWeight]. When all weights are
                // 0 the draw is 0, and the first candidate that is not already active is taken.
                float val = Random.value * maxWeight;
                if (val <= mission.Weight)
                {
                    bool settlingDown = true;
                    BaseAchievement duplicatedMission = _activeMissions.GetMission(mission.Name);
                    if (duplicatedMission == null)
                    {
                        selectedMission = mission;
                    }
                    else
                    {
                        settlingDown = false;
                        maxWeight -= mission.Weight;
                    }

                    if (settlingDown)
                        break;
                }
                else
                {
                    maxWeight -= mission.Weight;
                }
            }

            if (selectedMission != null)
            {
                // Recording the pick keeps later rolls in the same update from choosing this name
                // or tier.
                _currentActiveMissionNames.Add(selectedMission.Name);
                _currentActiveMissionTier.Add(selectedMission.Tier);
            }

            return selectedMission;
        }

        /// <summary>
        /// Formats the localized template with the params as {0}, {1} and so on, and replaces
        /// #target# with Current plus Target. It then replaces the first unit tag found, from
        /// match, time, gem, star and chest, with its singular or plural word. For example, Current
        /// 4 and Target 3 show 7 and use the plural.
        /// </summary>
        public string GetLocalizeDescriptionForMission(BaseAchievement achievement)
        {
            List<string> localizedParams = new List<string>();
            foreach (MissionLocalizedParams missionParams in achievement.Metadata.DescLocalizationParams)
            {
                // Localized params are looked up in their own group; the others are inserted
                // literally.
                if(missionParams.EnableLocalization)
                {
                    localizedParams.Add(_localizationManager.GetString(missionParams.LocalizationGroup, missionParams.Localization));
                }
                else
                {
                    localizedParams.Add(missionParams.Localization);
                }
            }

            // string.Format throws if the template refers to more placeholders than there are
            // params.
            string missionDesc = string.Format(_localizationManager.GetString(this.LocalizationGroupKey, achievement.Description), localizedParams.ToArray());
            float finalTarget = achievement.Metadata.Current + achievement.Metadata.Target;
            missionDesc = missionDesc.Replace("#target#", finalTarget.ToString());

            // Only one kind of tag is replaced, checked in this order; any other tag stays in the
            // text.
            if (missionDesc.Contains("#match#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(finalTarget, missionDesc, "#match#", LocalizeKeyMatch, LocalizeKeyMatchPlural);
            }
            else if (missionDesc.Contains("#time#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(finalTarget, missionDesc, "#time#", LocalizeKeyTime, LocalizeKeyTimePlural);
            }
            else if (missionDesc.Contains("#gem#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(finalTarget, missionDesc, "#gem#", LocalizeKeyGem, LocalizeKeyGemPlural);
            }
            else if (missionDesc.Contains("#star#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(finalTarget, missionDesc, "#star#", LocalizeKeyStar, LocalizeKeyStarPlural);
            }
            else if (missionDesc.Contains("#chest#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(finalTarget, missionDesc, "#chest#", LocalizeKeyChest, LocalizeKeyChestPlural);
            }

            return missionDesc;
        }

        /// <summary>
        /// Same as the achievement overload, but for config data with no Current offset, so the
        /// number shown is MissionTarget alone.
        /// </summary>
        public string GetLocalizeDescriptionForMission(Mission mission)
        {
            List<string> localizedParams = new List<string>();
            foreach (MissionLocalizedParams missionParams in mission.DescLocalizationParams)
            {
                if (missionParams.EnableLocalization)
                {
                    localizedParams.Add(_localizationManager.GetString(missionParams.LocalizationGroup, missionParams.Localization));
                }
                else
                {
                    localizedParams.Add(missionParams.Localization);
                }
            }

            string missionDesc = string.Format(_localizationManager.GetString(this.LocalizationGroupKey, mission.Description), localizedParams.ToArray());
            missionDesc = missionDesc.Replace("#target#", mission.MissionTarget.ToString());

            if (missionDesc.Contains("#match#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(mission.MissionTarget, missionDesc, "#match#", LocalizeKeyMatch, LocalizeKeyMatchPlural);
            }
            else if (missionDesc.Contains("#time#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(mission.MissionTarget, missionDesc, "#time#", LocalizeKeyTime, LocalizeKeyTimePlural);
            }
            else if (missionDesc.Contains("#gem#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(mission.MissionTarget, missionDesc, "#gem#", LocalizeKeyGem, LocalizeKeyGemPlural);
            }
            else if (missionDesc.Contains("#star#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(mission.MissionTarget, missionDesc, "#star#", LocalizeKeyStar, LocalizeKeyStarPlural);
            }
            else if (missionDesc.Contains("#chest#"))
            {
                missionDesc = this.ReplaceMissionDescriptionPluralForm(mission.MissionTarget, missionDesc, "#chest#", LocalizeKeyChest, LocalizeKeyChestPlural);
            }

            return missionDesc;
        }

        /// <summary>
        /// Uses the plural only when target is above 1. Values of 1, 0 and fractions such as 0.5
        /// use the singular.
        /// </summary>
        protected string ReplaceMissionDescriptionPluralForm(float target, string missionDesc, string tagKey, int localize, int localizePlural)
        {
            if (target > 1)
            {
                missionDesc = missionDesc.Replace(tagKey, _localizationManager.GetString(localizePlural));
            }
            else
            {
                missionDesc = missionDesc.Replace(tagKey, _localizationManager.GetString(localize));
            }
            return missionDesc;
        }

        /// <summary>
        /// Each call starts its own coroutine, so several calls in one frame each run an update at
        /// the end of that frame.
        /// </summary>
        public void ForceUpdateProgress()
        {
            if (!_hasInitialize)
                return;

            StartCoroutine(UpdateProgression());
        }

        private IEnumerator UpdateProgression()
        {
            // Resumes after the frame has finished rendering, then updates only if the feature is
            // owned.
            yield return new WaitForEndOfFrame();

            if (_playerStorage.CheckPurchaseItem("feature_side_missions"))
            {
                this.UpdateMission();
            }
        }

        /// <summary>
        /// Changes the database and the profile's saved list together. The list is persisted on the
        /// next profile save.
        /// </summary>
        public void EnableMissionByName(string missionName)
        {
            _database.EnableMissionByName(missionName);
            if (!_activeMissions.enableMissionId.Contains(missionName))
            {
                _activeMissions.enableMissionId.Add(missionName);
            }
        }

        public void DisableMissionByName(string missionName)
        {
            _database.DisableMissionByName(missionName);
            _activeMissions.enableMissionId.Remove(missionName);
        }

        /// <summary>
        /// Calls to these methods are removed at compile time unless EnableDebugLog is defined.
        /// </summary>
        [Conditional("EnableDebugLog")]
        protected static void LOG(string message)
        {
            message = "[MISSION SYSTEM] - " + message;
            message = string.Format("<color=yellow>{0}</color>", message);
        }

        [Conditional("EnableDebugLog")]
        protected static void LOG_ERROR(string message)
        {
            message = "[MISSION SYSTEM] - " + message;
        }
    }
}
