/*
 * Draws rewards from bundles held in a RewardCollector, can grant them to the player, and queues
 * reward data for later animations. GetRewards and AddRewards roll each tier of a bundle, and
 * GiveRewardInTier filters the tier's rewards against the player inventory and collections before
 * making weighted draws; only AddRewards puts items into storage and sends analytics. The
 * animation cache comes from profile data and is set only once the profile-loaded event fires, so
 * the cache methods need that to have happened first. QueryForRewardAnimation and
 * DequeuCacheAnimationData take queued entries out and save the profile.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Analytic;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.Collection;
using LanvaTia.GameKit.InventoryManagement;
using TinyJSON;
using Firebase.Analytics;
using Zenject;

namespace LanvaTia.GameKit.RewardSystem
{


    public class RewardManager : AbstractGameSystem
    {
        [Inject] GameItemDatabase _itemDatabase;
        [Inject] GameData _gameData;
        [Inject] RewardChainAnimationController _rewardAnimation;
        [Inject] ModuleManager _moduleManager;
        [Inject] PlayerStorage _playerStorage;
        [Inject] CollectionManager _collectionManager;
        [Inject] private AnalyticManager _analytic;

        private RewardCollector _rewardCollector = new RewardCollector();
        private RewardAnimationCacheInventory _animationCached;
        /// <summary>
        /// Holds the bundle id only while AddRewards is granting a tier, so code reached from
        /// playerStorage.AddItem can read which bundle is paying out; it is empty at all other
        /// times.
        /// </summary>
        public string lastAwardedBundleId = string.Empty;

        public PlayerStorage playerStorage {
            get {
                return _playerStorage;
            }
        }

        public GameItemDatabase itemDatabase {
            get {
                return _itemDatabase;
            }
        }

        private void Start(){
            // _animationCached stays null until this event fires.
            _gameData.OnProfileDataLoaded += OnProfileLoaded;
        }

        private void OnProfileLoaded(){
            _animationCached = _gameData.GetProfileData<RewardAnimationCacheInventory>();
            ClearCacheReward(BundleRewardGiveType.END_GAME_SEQUENCE);
        }

        public void SetRewardCollector(RewardCollector collector)
        {
            _rewardCollector = collector;
        }

        public RewardCollector RewardDatabase
        {
            get {return _rewardCollector;}
        }

        /// <summary>
        /// Getting the bundle information with given bundle identifier
        /// </summary>
        /// <param name="bundleId">Reward bundle identifier</param>
        public  RewardBundle GetBundle(string bundleId)
        {
            return _rewardCollector.GetBundle(bundleId);
        }

        public GameItem GetItemDetail(string itemId)
        {
            return _itemDatabase.GetItemWithId(itemId);
        }

        /// <summary>
        /// Update bundle reward activation by source. 
        /// </summary>
        /// <param name="rewardBundle">Reward bundle identifier</param>
        /// <param name="rewardId">Reward identifier</param>
        /// <param name="isActive">Active state</param>
        public void SetRewardActive(string rewardBundle, string rewardId, bool isActive){
            RewardBundle bundle = GetBundle(rewardBundle);
            if(bundle != null){
                bundle.SetRewardActive(rewardId, isActive);
            }
        }

        /// <summary>
        /// Walks every reward in every tier of every bundle. Only rewards whose item is found and
        /// whose ItemType equals category change, and each becomes active exactly when its item id
        /// is in activationItemIds; all other rewards keep their state.
        /// </summary>
        public void UpdateRewardActivation(List<string> activationItemIds, string category){
            foreach(RewardBundle bundle in _rewardCollector.Bundles){
                foreach(RewardTier tier in bundle.rewardTiers){
                    foreach(Reward.Reward reward in tier.Rewards){
                        if(reward != null){
                            GameItem the_item = _itemDatabase.GetItemWithId(reward.RewardId);
                            if(the_item != null && the_item.ItemType == category){
                                if(activationItemIds.Contains(the_item.ItemId)){
                                    reward.Active = true;
                                }else{
                                    reward.Active = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rolls the bundle the same way as AddRewards but only returns the picks: nothing goes
        /// into player storage and no analytics event is sent. A missing bundle logs an error and
        /// returns an empty list.
        /// </summary>
        public List<Reward.Reward> GetRewards(string bundleId, string source){
            List<Reward.Reward> ret = new List<Reward.Reward>();
            RewardBundle bundle = GetBundle(bundleId);
            if(bundle == null){
                Debug.LogError(string.Format("Bundle with id {0} is not exist in MANIFEST, please check configuration again!!!", bundleId));
                return ret;
            }


            List<RewardTier> tiers = bundle.GetRewardTiers;
            foreach(RewardTier tier in tiers)
            {
                // Each tier gets its own roll, so one bundle can pay out from several tiers or
                // from none. A tier with RewardChance 0.3 fires on draws up to 0.3.
                float tierDrew = Random.value;

                //Check tier drawn
                if(tierDrew <= tier.RewardChance)
                {
                    ret.AddRange(GiveRewardInTier(tier, false, source));
                }
            }
            return ret;
        }

        public List<Reward.Reward> AddRewards(string bundleId, string source){
            List<Reward.Reward> ret = new List<Reward.Reward>();
            RewardBundle bundle = GetBundle(bundleId);
            if(bundle == null){
                Debug.LogError(string.Format("Bundle with id {0} is not exist in MANIFEST, please check configuration again!!!", bundleId));
                return ret;
            }


            List<RewardTier> tiers = bundle.GetRewardTiers;

            foreach(RewardTier tier in tiers)
            {
                // Unlike GetRewards, the tier fires here only when the draw is strictly below
                // RewardChance, so a chance of 0 never fires.
                float tierDrew = Random.value;

                //Check tier drawn
                if(tierDrew < tier.RewardChance)
                {
                    lastAwardedBundleId = bundleId;
                    ret.AddRange(GiveRewardInTier(tier, true, source));
                    lastAwardedBundleId = string.Empty;
                }
            }


            //Analysis
            if(ret.Count > 0){
                // An event is sent only when something was granted. It carries the chest type, the
                // source and the id of every granted reward.
                string[] args = ret.Select(x => {return x.rewardId;}).ToArray();
                _analytic.SendAnalyticsEvent("cha", bundle.chestType, source, string.Empty, string.Empty, args);
            }




            return ret;
        }

        /// <summary>
        /// Gives up to RewardCount rewards from one tier. Rewards the player cannot receive are
        /// dropped first: inactive ones, limited items with no quantity left, items whose
        /// collection has none left, and non-consumables the player already owns. Each attempt then
        /// makes one weighted draw over what remains. After each attempt the filter runs again and
        /// also drops rewards just given when the tier forbids duplicates. The loop stops early
        /// once nothing remains.
        /// </summary>
        List<Reward.Reward> GiveRewardInTier(RewardTier tier, bool needAddInventory, string source)
        {
            PlayerInventory inventory = _gameData.GetProfileData<PlayerInventory>();
            List<Reward.Reward> ret = new List<Reward.Reward>();
            // Works on a copy, so filtering never changes the tier's own list.
            List<Reward.Reward> remainRewards = new List<Reward.Reward>(tier.Rewards);
            List<string> tobeRemoved = new List<string>();

            remainRewards.RemoveAll((Reward.Reward x) => {
                // shouldRemove is true, so the last test removes a reward the player already owns
                // as a non-consumable.
                bool shouldRemove = true;
                return (!x.Active) || 
                Mathf.Abs(inventory.GetRemainQuantityForLimitedItem(x.RewardId)) < Mathf.Epsilon ||
                _collectionManager.GetRemainForItemInCollection(x.RewardId) == 0 || 
                inventory.CheckPurchaseNonConsumableItem(x.RewardId) == shouldRemove;
            });

            for(int i = 0; i < tier.RewardCount; ++i)
            {
                if(remainRewards.Count == 0) break;

                //Calculate overall probability of reward, we only need calculate overall probability in each attamt
                float overallProb = 0;
                foreach (Reward.Reward r in remainRewards)
                {
                    overallProb += r.Probability;
                }

                // This is a sequential weighted pick. Each reward is tested against a fresh draw
                // scaled by the weight still left, and each reward passed over takes its weight
                // out. With weights 2, 1, 1 the first wins when the draw from 0 to 4 is at most 2
                // (chance 1/2). Otherwise the total drops to 2 and the second wins with chance
                // 1/2. Otherwise the total is 1 and the third always wins, giving 1/2, 1/4 and
                // 1/4.
                foreach (Reward.Reward r in remainRewards)
                {
                    float drew = Random.value * overallProb; 
                    if(drew <= r.Probability)
                    {
                        bool needBreak = true;
                        //Check if it is non-consumable, not accept to give if the inventory already contain equal one.
                        if(!inventory.CheckPurchaseNonConsumableItem(r.RewardId))
                        {
                            // Starts from the reward's configured quantity and passes it through
                            // GetPurchaseQuantityForItem; a result of 0 or less counts as a miss.
                            long rewardQuantitySatisfied = r.GetItemQuantity();
                            //Apply limited item circumstance
                            rewardQuantitySatisfied = (long)inventory.GetPurchaseQuantityForItem(r.RewardId, rewardQuantitySatisfied);
                            if(rewardQuantitySatisfied > 0)
                            {
                                // Each grant is a copy of the tier's reward, so a later draw
                                // or a duplicate pick leaves this quantity as it was given.
                                Reward.Reward granted = r.Copy();
                                granted.ForceSetItemQuantity(rewardQuantitySatisfied);
                                ret.Add(granted);
                                if(needAddInventory){
                                    playerStorage.AddItem(r.RewardId, (float)granted.GetItemQuantity(true), source);
                                }
                                if(!tier.AllowDuplicatedReward){
                                    // Recorded by id, so every reward sharing this id is dropped
                                    // before the next attempt.
                                    tobeRemoved.Add(r.RewardId);
                                }
                            }else{
                                // A picked reward that cannot be given does not end the attempt:
                                // its weight is taken out and the next reward is tested, so the
                                // attempt can still give something else.
                                needBreak = false;
                                overallProb -= r.Probability;
                            }
                        }else{
                            needBreak = false;
                            overallProb -= r.Probability;
                        }

                        // Breaking ends the attempt after one grant. If every candidate is passed
                        // over or cannot be given, the attempt gives nothing.
                        if(needBreak) break;
                    }else{
                        overallProb -= r.Probability;
                    }

                }
                // Re-reads the inventory and collection limits after each attempt and adds the ids
                // just given under a no-duplicates tier.
                remainRewards.RemoveAll((Reward.Reward x) => {
                    bool shouldRemove = true;
                    return (!x.Active) || tobeRemoved.Contains(x.RewardId) ||
                    Mathf.Abs(inventory.GetRemainQuantityForLimitedItem(x.RewardId)) < Mathf.Epsilon ||
                    _collectionManager.GetRemainForItemInCollection(x.RewardId) == 0 || 
                    inventory.CheckPurchaseNonConsumableItem(x.RewardId) == shouldRemove;
                });
            }

            return ret;

        }
                


        public BundleCacheAnimationData DequeuCacheAnimationData(BundleRewardGiveType type){
            // The profile is saved only when something was actually dequeued.
            BundleCacheAnimationData result = _animationCached.DequeueCacheBundle(type);
            if(result != null){
                _gameData.SaveProfileData();
            }
            return result;
        }

        public void ClearCacheReward(BundleRewardGiveType type){
            // Empties this type's queue without saving the profile.
            _animationCached.DequeueAllCacheBundle(type);
        }

        /// <summary>
        /// When data of this type is queued, it is played and the method returns true. Otherwise
        /// onAnimationCompleted is called at once and the method returns false. Toast and end-game
        /// types take one queued entry; popup and side-mission types take every entry and play them
        /// as a chain.
        /// </summary>
        public bool QueryForRewardAnimation(BundleRewardGiveType type, System.Action onAnimationCompleted = null){
            if(_animationCached.HasCacheBundle(type)){
                //We will show the animation
                if(type == BundleRewardGiveType.TOAST_SEQUENCE){
                    BundleCacheAnimationData rewards = _animationCached.DequeueCacheBundle(type);
                    _rewardAnimation.StartToastNotification(rewards, onAnimationCompleted);
                }else if(type == BundleRewardGiveType.POPUP_SEQUENCE){
                    //We should show a chain of animations.
                    var rewards = _animationCached.DequeueAllCacheBundle(type);
                    _rewardAnimation.StartChainAnimation(rewards, onAnimationCompleted);
                }else if(type == BundleRewardGiveType.SIDE_MISSION_SEQUENCE){
                    var rewards = _animationCached.DequeueAllCacheBundle(type);
                    _rewardAnimation.StartChainAnimation(rewards, onAnimationCompleted);
                }else if(type == BundleRewardGiveType.END_GAME_SEQUENCE){
                    BundleCacheAnimationData rewards = _animationCached.DequeueCacheBundle(type);
                    _rewardAnimation.StartChainAnimation(new List<BundleCacheAnimationData>(){rewards}, onAnimationCompleted);
                }
                // The cache is profile data, so saving right after the dequeue keeps the taken
                // entries from playing again after a reload.
                _gameData.SaveProfileData();
                return true;
            }
            onAnimationCompleted.Do();
            return false;
        }

        public void CacheChestForAnimation(string bundleId, List<Reward.Reward> rewards)
        {
            // Always queued as a popup entry, built from the bundle looked up by id, which is null
            // if the id is unknown.
            _animationCached.EnqueueCacheBundle(new ChestAnimationInfo(GetBundle(bundleId), rewards), BundleRewardGiveType.POPUP_SEQUENCE);
        }

        public void CacheChestForAnimation(BundleRewardGiveType type, ChestAnimationInfo rewardInfo){
            _animationCached.EnqueueCacheBundle(rewardInfo, type);
        }

        public void CacheRewardForAnimation(BundleRewardGiveType type, List<Reward.Reward> rewards)
        {
            BundleCacheAnimationData data = new BundleCacheAnimationData();
            foreach(Reward.Reward r in rewards){
                long quantity = r.GetItemQuantity(true);
                data.Bundles.Add(new RewardCacheAnimationData{ItemId = r.RewardId, Quantity = quantity});
            }
            _animationCached.EnqueueCacheBundle(data, type);
        }

        public void CacheRewardForAnimation(BundleRewardGiveType type, RewardCacheAnimationData reward)
        {
            // Adds to the entry at the head of the queue if there is one, so single rewards cached
            // one after another merge into that entry until it is dequeued; otherwise starts a new
            // entry.
            BundleCacheAnimationData data = _animationCached.PeekCacheBundle(type);
            if(data == null){
                _animationCached.EnqueueCacheBundle(new BundleCacheAnimationData(){Bundles = new List<RewardCacheAnimationData>(){reward}}, type);
            }else{
                data.Bundles.Add(reward);
            }
        }
    }
}
