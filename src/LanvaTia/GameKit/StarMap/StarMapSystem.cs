/*
 * Builds the runtime constellation models and turns the player's Star items into node unlocks.
 * When the asset bundles finish loading or the default data is cleared, LoadModels reads the
 * ConstellationAssets from the starmap bundle. It then pairs each configured constellation with
 * its user progress and the node list from GenNode. The in-process constellation is the first
 * configured one whose user record is not finished. Unlocking has two phases: ProcessUnlockNode
 * plans which nodes the held stars can reach, and CompleteUnlockNode is then called once per
 * planned node to advance the model, spend a star, grant rewards and save.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using Zenject;

namespace LanvaTia.GameKit.StarMap
{
    public class StarMapSystem : AbstractGameSystem
    {
        /// <summary>
        /// The plan returned by ProcessUnlockNode. It lists the nodes to unlock in order and flags
        /// whether the constellation ends, whether it ended in this call, and whether the level
        /// counter has reached the constellation count.
        /// </summary>
        public class ResultUnlock
        {
            public string constellationId;
            public bool isFinishConstellation;

            public bool justFinish;

            public bool isFinishCycle;

            public List<UnlockNode> nodes = new List<UnlockNode>();

            public ResultUnlock()
            {
                nodes = new List<UnlockNode>();
            }
        }
        
        public class UnlockNode
        {
            public NodeModel model;
            /// <summary>
            /// Carries the running story count after this node: its position in its own
            /// constellation plus TotalNodes of every other finished constellation.
            /// </summary>
            public StarChange starChange;

            /// <summary>
            /// The view waits for the reward popup animation only when this is true.
            /// </summary>
            public bool IsHasReward => model.HasReward;
            
            public bool isFinishConstellation = false;
            /// <summary>
            /// Left empty by ProcessUnlockNode. CompleteUnlockNode fills it only with the contents
            /// granted from chest bundles.
            /// </summary>
            public List<Reward> rewards = new List<Reward>();
        }
        
        public class StarChange
        {
            public ConstellationModel constellation;
            public int number = 1;
            public int storyProgression;
        }

        public class LevelCompleted
        {
            public ConstellationModel constellation;
            public int level = 1;
        }

        [Inject] private GameData _gameData;
        [Inject] private AssetManager _assetManager;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private RewardManager _rewardManager;
        [Inject] private GameEventManager _gameEvent;
        [Inject] private AnalyticManager _analyticManager;

        #region Memeber Variables
        /// <summary>
        /// Item id of the stars kept in player storage. Each unlocked node costs one.
        /// </summary>
        public static string STAR_ID = "Star";
        public static string ASSET_BUNDLE = "starmap";
        /// <summary>
        /// Filled by LoadModels. models keeps config order, so a model's list position plus one is
        /// its level, as LevelBy returns.
        /// </summary>
        public List<ConstellationAsset> assets;
        public List<ConstellationModel> models;

        private StarMapConfig _starMapConfig;
        private UserStarMap _userStarMap;
        /// <summary>
        /// Set when default data is cleared, so that StarMapView destroys and rebuilds its views on
        /// the next show. The view then resets it.
        /// </summary>
        public bool dirty;
        #endregion

        #region Properties
        public StarMapConfig StarMapConfig
        {
            get
            {
                // Fetched once and then reused. Nothing in this class resets the cached field.
                if (_starMapConfig == null)
                {
                    _starMapConfig = _gameData.GetGlobalData<StarMapConfig>();
                }
                return _starMapConfig;
            }
        }

        public UserStarMap UserStarMap
        {
            get
            {
                if (_userStarMap == null)
                {
                    _userStarMap = _gameData.GetProfileData<UserStarMap>();
                }
                return _userStarMap;
            }
        }
        #endregion
        
        #region Override & Event

        private void Awake()
        {
            // Subscribed in Awake and removed in OnDestroy, so the handlers never outlive the
            // component.
            _gameData.OnDefaultDataCleared += OnDefaultDataCleared;
            _assetManager.OnLoadFromLocalDone += OnAssetBundlesLoaded;
        }

        private void OnDestroy()
        {
            _gameData.OnDefaultDataCleared -= OnDefaultDataCleared;
            _assetManager.OnLoadFromLocalDone -= OnAssetBundlesLoaded;
        }

        // The constellations live in an asset bundle: the models are built once the boot has loaded the bundles, after the profile.
        void OnAssetBundlesLoaded(bool isSuccess)
        {
            // isSuccess is not checked. LoadModels itself returns with empty lists when the bundle
            // is not loaded.
            LoadModels();
        }

        void OnDefaultDataCleared()
        {
            // dirty is raised before the rebuild so the view drops the views built from the old
            // models.
            dirty = true;
            LoadModels();
        }
        #endregion

        #region Main Function

        /// <summary>
        /// Get In Process Constellation Id
        /// </summary>
        /// <returns></returns>
        public string InProcessConstellationId
        {
            get
            {
                // Walks the constellations in config order and returns the first that the user has
                // not finished, so progression is strictly sequential.
                foreach (var c in StarMapConfig.constellations)
                {
                    var userConstellation = UserStarMap.Constellation(c.id);
                    if (userConstellation.isFinished == false)
                    {
                        return c.id;
                    }
                }

                // Reached only when every constellation is finished or none exist. The profile is
                // saved and the last id is returned, or an empty string when the list is empty.
                _gameData.SaveProfileData();
                var idConstellation = StarMapConfig.constellations.LastOrDefault()?.id ?? string.Empty;
                return idConstellation;
            }
        }

        public int GetTotalStarEver()
        {
            // Sums the star count on each user constellation and adds the Star items still held.
            // For example, 12 recorded and 3 held gives 15.
            var totalStarDisplay = UserStarMap.constellations.Sum(x => x.star) + (int) _playerStorage.GetQuantityForItem(STAR_ID);
            return totalStarDisplay;
        }

        public bool HasEnoughStar()
        {
            int currentStar = (int) _playerStorage.GetQuantityForItem(STAR_ID);
            return currentStar >= 1;
        }

        public ConstellationModel InProcessConstellation
        {
            get
            {
                // Recomputes InProcessConstellationId on each call. It yields null when no model
                // matches, for example before LoadModels has built the models.
                return models.Find(m => string.CompareOrdinal(m.Id, InProcessConstellationId) == 0);
            }
        }
        public int StarStory
        {
            get
            {
                // Finished models each add their TotalNodes, and the in-process model adds its
                // CurrentNode and stops the walk. For example, with models of 5 and 7 nodes, the
                // first finished and the second at node 3, the result is 5 + 3 = 8.
                int storyProgression = 0;
                foreach (var model in models)
                {
                    if (model.IsFinished)
                    {
                        storyProgression += model.TotalNodes;
                    }
                    else if (model == InProcessConstellation)
                    {
                        storyProgression += model.CurrentNode;
                        return storyProgression;
                    }
                }
                return storyProgression;
            }
        }

        public int InProcessLevel
        {
            get
            {
                // A saved counter that ProcessUnlockNode and CompleteUnlockNode raise by one when
                // a constellation finishes, but only while it is below the constellation count.
                return UserStarMap.level;
            }
        }

        public int LevelBy(string constellationId)
        {
            // Returns the 1-based position in models, or 0 when the id is absent, because
            // FindIndex returns -1.
            return models.FindIndex(m => string.CompareOrdinal(m.Id, constellationId) == 0) + 1;
        }

        public ResultUnlock ProcessUnlockNode()
        {
            ResultUnlock result = new ResultUnlock();
            result.constellationId = InProcessConstellationId;

            if (!string.IsNullOrEmpty(InProcessConstellationId))
            {
                var model = ConstellationModel(InProcessConstellationId);

                bool isforceFinish = false;
                // Works on local copies. The held stars and CurrentNode are counted here without
                // touching storage or the model, and CompleteUnlockNode applies the real change
                // later.
                int starNumber = (int) _playerStorage.GetQuantityForItem(STAR_ID);
                int currentStar = model.CurrentNode;
                int totalNodes = model.TotalNodes;

                // Plans one node per star until the stars run out or the constellation is full.
                // For example, 3 stars at CurrentNode 8 of 10 plans nodes 9 and 10, marks the
                // second as finishing, and leaves one star unused.
                while (starNumber > 0 && (totalNodes - currentStar > 0))
                {
                    currentStar += 1;
                    // Records that at least one node was planned, which decides justFinish below.
                    isforceFinish = true;

                    var unlockNode = new UnlockNode();
                    result.nodes.Add(unlockNode);
                    
                    starNumber -= 1;

                    NodeModel nodeModel = model.NodeBy(currentStar);
                    unlockNode.model = nodeModel;
                    
                    unlockNode.isFinishConstellation = (totalNodes - currentStar == 0);

                    // Story progress for this node: its position here plus the totals of the other
                    // finished constellations. For example, node 4 here with a finished 6-node
                    // constellation gives 10.
                    var storyProgression = currentStar;
                    foreach (var m in models)
                    {
                        if ((m.IsFinished) && (m != model))
                        {
                            storyProgression += m.TotalNodes;
                        }
                    }
                    var starChange = new StarChange()
                    {
                        number = 1,
                        constellation = model,
                        storyProgression = storyProgression
                    };
                    unlockNode.starChange = starChange;

                    if (unlockNode.rewards.Count > 0)
                    {
                        break;
                    }
                }

                // Reached when the plan fills the constellation, or when it was already full on
                // entry and nothing was planned.
                if (totalNodes - currentStar == 0)
                {
                    result.isFinishConstellation = true;

                    //info that star and chest already show full
                    if (isforceFinish)
                    {
                        result.justFinish = true;
                    }
                    else
                    {                        
                        result.justFinish = false;
                    }

                    //user may still want to have but show full before.
                    if (result.justFinish == false)
                    {                        
                        // Nothing was planned, yet the model has no remaining nodes and is not
                        // marked finished. It is finished here, the level advances while below the
                        // constellation count, and the result is reported as just finished.
                        if (model.RemainNode == 0 && model.IsFinished == false)
                        {
                            model.Finish();
                            if (InProcessLevel < _starMapConfig.constellations.Count)
                            {
                                UserStarMap.level+=1;
                            }
                            result.justFinish = true;
                        }
                    }
                    
                    //check whether star is game over
                    if (InProcessLevel < _starMapConfig.constellations.Count)
                    {
                        result.isFinishCycle = false;
                    }
                    else
                    {
                        // The level counter has reached the number of configured constellations,
                        // so no further constellation follows.
                        result.isFinishCycle = true;
                    }
                }
            }

            return result;
        }

        public void CompleteUnlockNode(UnlockNode unlockNode)
        {
            // Uses the in-process constellation, which must still be the one ProcessUnlockNode
            // planned against. Call this once per planned node, in order.
            var model = ConstellationModel(InProcessConstellationId);
            model.UnlockNextNode();

            // Spends the star that ProcessUnlockNode only counted locally.
            _playerStorage.AddItem(STAR_ID, -1, "chest reward");
            
            // Hidden rewards are granted directly without chest handling, so unlockNode.rewards
            // stays empty and no chest animation is cached.
            if (unlockNode.model.HiddenReward)
            {
                foreach (string id in unlockNode.model.rewards)
                {
                   _playerStorage.AddRewardBundle(id,"chest reward");
                }
            }
            else
            {
                foreach (string id in unlockNode.model.rewards)
                {
                    var bundle = _rewardManager.GetBundle(id);
                    if (bundle != null)
                    {
                        // Plain bundles are granted outright. For chest bundles, the granted
                        // contents are also kept on the node for the animation.
                        if (!bundle.IsChest)
                        {
                            _playerStorage.AddRewardBundle(id,"chest reward");
                        }
                        else
                        {
                           unlockNode.rewards.AddRange( _playerStorage.AddRewardBundle(id,"chest reward"));
                        }
                    }
                }

                if (unlockNode.rewards.Count > 0)
                {
                    // Caches the node's first reward id together with the collected chest contents
                    // for the chest animation.
                    _rewardManager.CacheChestForAnimation(unlockNode.model.rewards[0], unlockNode.rewards);
                }
            }
            // Broadcasts the star change, so listeners receive this node's story progression.
            _gameEvent.Track((int)GameEventId.StarMap_ProcessUnlockNode, unlockNode.starChange);

            // Tracking achivem rewards
            var rewardIds = unlockNode.rewards.Select(x => x.RewardId);
            if (rewardIds != null && rewardIds.Count() > 0)
            {
                // Joins the reward ids into one comma-separated string, such as "a,b". It is sent
                // with the remaining star count and the number of played matches.
                var rewardList = rewardIds.Aggregate((i, j) => i + "," + j);
                SafeguardData safeguardData = _gameData.GetProfileData<SafeguardData>();
                _analyticManager.SendAnalyticsEvent("stu", string.Empty, string.Empty, rewardList
                    , _playerStorage.GetQuantityForItem(StarMapSystem.STAR_ID), safeguardData.playedMatchNumber);
            }


            // The finish and the level increase happen before SaveProfileData, so the saved
            // profile includes them.
            if (model.RemainNode == 0)
            {
                model.Finish();
                if (InProcessLevel < _starMapConfig.constellations.Count)
                {
                    UserStarMap.level+=1;
                }
            }

            _gameData.SaveProfileData();
        }

        [ContextMenu("UnLoadAsset")]
        public void UnLoadModels()
        {
            // Empties both lists without unloading the bundle. LoadModels can rebuild them
            // afterwards.
            assets.Clear();
            models.Clear();
        }

        [ContextMenu("LoadAsset")]
        public void LoadModels()
        {
            // Clears first so that repeated loads never duplicate entries. Without the bundle,
            // both lists stay empty.
            assets.Clear();
            models.Clear();

            AssetBundle ab = _assetManager.GetLoadedAssetBundle(ASSET_BUNDLE, true);
            if (ab == null)
            {
                return;
            }

            var names = ab.GetAllAssetNames();
            foreach (string name in names)
            {
                // Entries that do not load as a ConstellationAsset come back null and are skipped.
                var consAsset = ab.LoadAsset<ConstellationAsset>(name);
                if (consAsset != null)
                {
                    assets.Add(consAsset);
                }
            }

            if (StarMapConfig.constellations != null)
            {
                foreach (var configCons in StarMapConfig.constellations)
                {
                    var id = configCons.id;
                    var assetName = configCons.asset;

                    // One model per configured constellation, in config order. A missing asset
                    // gives a null asset and an empty node list from GenNode.
                    var consModel = new ConstellationModel(
                        configCons,
                        UserStarMap.Constellation(id),
                        ConstellationAsset(assetName),
                        GenNode(id));
                    models.Add(consModel);
                }
            }
        }

        public ConstellationAsset ConstellationAsset(string assetName)
        {
            // Matches the asset name ordinally and returns null when no asset matches.
            return assets.Find(a => string.CompareOrdinal(a.name, assetName) == 0);
        }

        public ConstellationModel ConstellationModel(string id)
        {
            // Builds a CompletedConstellationModel for the id without adding it to models. The id
            // must exist in the config, because its asset name is read without a null check.
            return models.Find(m => m.Id == id);
        }

        public ConstellationModel GenCompleteConstellation(string id)
        {
            var configCon = StarMapConfig.Constellation(id);
            var assetName = configCon.asset;

            var consModel = new CompletedConstellationModel(
                configCon,
                UserStarMap.Constellation(id),
                ConstellationAsset(assetName),
                GenNode(id));
            return consModel;
        }

        /// <summary>
        /// Returns the constellation's nodes in display order. It copies the asset node positions,
        /// inserts interpolated dynamic nodes after their anchor nodes, marks the last node as
        /// final, and then numbers each node and attaches its configured rewards. The list is empty
        /// when the config or the asset is missing.
        /// </summary>
        public List<NodeModel> GenNode(string id)
        {
            List<NodeModel> models = new List<NodeModel>();

            var configCon = StarMapConfig.Constellation(id);
            if (configCon == null)
            {
                return models;
            }

            var userConstell = UserStarMap.Constellation(id);

            var consAsset = ConstellationAsset(configCon.asset);
            if (consAsset == null)
            {
                return models;
            }

            for (int i = 0; i < consAsset.nodes.Count; i++)
            {
                Vector2 node = consAsset.nodes[i];
                NodeModel model = new NodeModel();
                model.x = node.x;
                model.y = node.y;
                models.Add(model);
            }

            Dictionary<NodeModel, List<NodeModel>> newNodes = new Dictionary<NodeModel, List<NodeModel>>();
            foreach (var dynamic in configCon.dynamics)
            {
                int index = dynamic.index;
                int nodes = dynamic.number;

                // Skips negative indexes, the last asset node (it has no next node to interpolate
                // toward) and counts of zero or less.
                if (index < 0 || index >= (consAsset.nodes.Count - 1) || nodes <= 0)
                {
                    continue;
                }

                NodeModel model = models[index];
                List<NodeModel> newModels = new List<NodeModel>();
                // Keyed by the anchor node model, so a second dynamic entry for the same index
                // throws on Add.
                newNodes.Add(model, newModels);

                Vector2 prev2n = consAsset.nodes[index];
                Vector2 n2next = consAsset.nodes[index + 1];
                for (int i = 1; i <= nodes; i++)
                {
                    // Spaces the nodes evenly and strictly between the two asset nodes. With
                    // number 3, the fractions are 0.25, 0.5 and 0.75.
                    float percent = ((float) i) / ((float) (nodes + 1));
                    Vector2 posNew = Vector2.Lerp(prev2n, n2next, percent);
                    NodeModel newModel = new NodeModel();
                    newModel.x = posNew.x;
                    newModel.y = posNew.y;

                    newModels.Add(newModel);
                }
            }

            foreach (var pair in newNodes)
            {
                // Looked up again for each key, because earlier insertions shift later positions.
                int index = models.IndexOf(pair.Key);
                models.InsertRange(index + 1, pair.Value);
            }

            //star is the most important node in gameplay to be an ending of constellation
            models.Last().IsFinalNode = true;

            //define rewards for star in each constellation.
            for (int i = 0; i < models.Count; i++)
            {
                // Numbering uses the final positions after insertion. For example, with asset
                // nodes A, B and C and 2 nodes inserted after A, the order is A=0, new=1 and 2,
                // B=3, C=4.
                models[i].idx = i;
                
                // Only the first reward entry for an index applies. Nodes without one keep their
                // default rewards.
                var reward = configCon.rewards.FirstOrDefault(x => x.star == i);
                if (reward != null)
                {
                    models[i].rewards = reward.rewardIds;
                    models[i].HiddenReward = reward.silentReward;
                }
            }

            return models;
        }
        #endregion
    }
}
