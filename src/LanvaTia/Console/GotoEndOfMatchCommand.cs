/*
 * Builds fake end-of-match data and targets the end-of-match scene. Execute hands the scene key
 * "endofmatch" to the GotoCommand base. The ParseDataForScene override sets the mode, picks up to
 * three opponents from given ids plus random fill, and loads the AI bundle pack. It then assigns
 * ranks and reward rows, maxes active missions, saves the profile and stores the result on the
 * match manager. GetRewardData turns a bundle into MatchRewardData rows and grants its items only
 * when won. _gameData, _matchManager, _resources, _collectionReward, _localization,
 * _rewardManager, _playerStorage and _itemDatabase come from the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Hearts;
using LanvaTia.App.AssetManagement;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;
using LanvaTia.GameKit.Achievement.UnlockSystem;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem.Reward;
using UnityEngine;
using Zenject;

namespace LanvaTia.Console
{
    [Category("Go to")]
    [Alias("End of match")]
    public class GotoEndOfMatchCommand : GotoCommand
    {
        [Inject] protected MissionManager _mission;
        [Inject] protected AchievementManager _achievable;
        public string modeId;
        /// <summary>
        /// Player rank in 0 to 3; rank 0 alone also earns the mode's GrandPrize.
        /// </summary>
        public int myRank;
        /// <summary>
        /// Up to three opponent ids and ranks. An empty id leaves that slot to random fill, but its
        /// rank field is still applied by position.
        /// </summary>
        public string opponentId_1;
        public int opponentRank_1;
        public string opponentId_2;
        public int opponentRank_2;
        public string opponentId_3;
        public int opponentRank_3;

        protected override void ParseDataForScene()
        {
            // An empty mode id falls back to "game_mode_classic".
            if (string.IsNullOrEmpty(modeId))
            {
                modeId = "game_mode_classic";
            }

            // Negative ranks become 0, the top rank.
            if (myRank <= 0)
            {
                myRank = 0;
            }

            OpponentCharacterSet opponentSet = _gameData.GetGlobalData<OpponentCharacterSet>();
            // ids starts as every opponent in the global set. Picked ids are removed so random
            // fill cannot repeat them.
            List<string> ids = opponentSet.opponentCharacters.Select(o => o.id).ToList();
            _matchManager.SetPlayingMode(modeId); 
            List<string> choosenOppsIds = new List<string>();
              
            if(!string.IsNullOrEmpty(opponentId_1)) choosenOppsIds.Add(opponentId_1);
            if(!string.IsNullOrEmpty(opponentId_2)) choosenOppsIds.Add(opponentId_2);
            if(!string.IsNullOrEmpty(opponentId_3)) choosenOppsIds.Add(opponentId_3);

            foreach (var id in  choosenOppsIds)
            {
                // The given id must exist in the opponent set, since opp.id is read from the
                // lookup result. An empty reward id is stored when the opponent has no collection
                // reward.
                OpponentCharacter opp = opponentSet.opponentCharacters.FirstOrDefault(x => x.id.Equals(id));
                string rewardBundle = string.Empty;
                OpponentRewardBundle reward = _collectionReward.GetCollectionRewardForOpponent(opp.id, false);
                if (null != reward)
                {
                    rewardBundle = reward.id;
                }

                _matchManager.AddChoosenOpponent(id, rewardBundle);
                ids.Remove(id);
            }


            // Fills the remaining slots up to three with random unused opponents. The int
            // Random.Range excludes its upper bound, so indexes run from 0 to Count-1. Example:
            // one given id leaves two random picks.
            for (int i = _matchManager.GetChoosenOpponents().Count; i < 3; i++)
            {
                if (ids.Count > 0)
                {
                    string id = ids[Random.Range(0, ids.Count)];
                    OpponentCharacter opp = opponentSet.opponentCharacters.FirstOrDefault(x => x.id.Equals(id));
                    string rewardBundle = string.Empty;
                    OpponentRewardBundle reward = _collectionReward.GetCollectionRewardForOpponent(opp.id, false);
                    if (null != reward)
                    {
                        rewardBundle = reward.id;
                    }

                    _matchManager.AddChoosenOpponent(id, rewardBundle);
                    ids.Remove(id);
                }
            }

            if (_matchManager.GetChoosenOpponents().Count > 0)
            {
                ids = _matchManager.GetChoosenOpponents().Select(x => x.id).ToList();
            }

            // The AI bundle pack has to be loaded before it is read below, because each opponent
            // result looks up its BundleAI by the opponent's asset name.
            _resources.PrepareResourcePack("BundleAIPack");
            // The AI bundle pack must be prepared and loaded before GetResourcePack can return it.
            _resources.LoadResources();
            ResourcePack bundlePack = _resources.GetResourcePack("BundleAIPack");
            List<BundleAI> bundles = bundlePack.GetResourcesOfType<BundleAI>();

            // Ranks 0 to 3 cover four players. The player's rank is removed so opponents draw from
            // the rest.
            List<int> choosenRank = new List<int>()
            {
                0, 1, 2, 3,
            };
            choosenRank.Remove(myRank);
            MatchResultData resultData = new MatchResultData();
            MatchPlayerResult player;
            player = new MatchPlayerResult()
            {
                PlayerIndex = 0,
                PlayerName = "You",
                Rank = myRank,
                RewardBundle = new List<MatchRewardData>(),
                AIBundle = null,
                PlayerMessage = string.Empty,
                HasWinReward = false,
            };

            resultData.PlayerResult = new List<MatchPlayerResult>();
            resultData.PlayerResult.Add(player);

            List<OpponentCharacter> opps = _matchManager.GetChoosenOpponent();
            int index = 1;
            foreach (var oppo in opps)
            {
                // A random free rank is drawn first. For the first three opponents, the explicit
                // opponentRank field replaces it. Remove then drops the used rank if it is still
                // listed.
                int thisRank = choosenRank[Random.Range(0, choosenRank.Count)];
                if (index == 1)
                {
                    thisRank = opponentRank_1;
                }
                else if(index == 2)
                {
                    thisRank = opponentRank_2;
                }
                else if(index == 3)
                {
                    thisRank = opponentRank_3;
                }
                choosenRank.Remove(thisRank);

                Debug.LogError("TODO: reward bundle ids");

                var collectionRewardBundle = _collectionReward.GetCollectionRewardForOpponent(oppo.id, false);
                // HasWinReward is thisRank > myRank. Example: with myRank 0, an opponent ranked 2
                // gets true, and GetRewardData then grants that opponent's collection bundle into
                // player storage. AIBundle is the loaded bundle whose name equals the opponent's
                // assetName, or null.
                MatchPlayerResult opponentResult = new MatchPlayerResult()
                {
                    PlayerIndex = index,
                    PlayerName = oppo.name,
                    Rank = thisRank,
                    AIBundle = bundles.FirstOrDefault(c => c.name.Equals(oppo.assetName)),
                    PlayerMessage =
                        oppo.GetMessage(_localization.GetString(oppo.localizeGroup,
                            oppo.GetLocalizationMessagePool(player.HasWinReward ? "Lose" : "Win"))),
                    HasWinReward = thisRank > myRank,
                    RewardBundle = GetRewardData(collectionRewardBundle != null ? collectionRewardBundle.id : string.Empty, thisRank > myRank),
                };
                resultData.PlayerResult.Add(opponentResult);
                index++;
            }

            GameModeData modeData = _matchManager.GetCurrentPlayingMode;
            resultData.RewardBundles = new List<MatchRewardData>();
            // Walking RankRewardBundles by index, the bundle at index myRank is granted and every
            // bundle at a smaller index is listed without granting. Example: myRank 2 lists
            // bundles 0 and 1 as not won and grants bundle 2.
            if (myRank >= 0)
            {
                int rank = 0;

                foreach (var rewardBundle in modeData.RankRewardBundles)
                {
                    if (myRank == rank)
                    {
                        resultData.RewardBundles.AddRange(GetRewardData(rewardBundle, true));
                    }

                    if (myRank > rank)
                    {
                        resultData.RewardBundles.AddRange(GetRewardData(rewardBundle, false));
                    }

                    rank++;
                }

                if (myRank == 0 && !string.IsNullOrEmpty(modeData.GrandPrize))
                {
                    resultData.RewardBundles.AddRange(GetRewardData(modeData.GrandPrize, true));
                }
            }

            // Addition bundles are granted whatever the rank.
            if (modeData.AdditionRewardBundles != null && modeData.AdditionRewardBundles.Count > 0)
            {
                foreach (var rewardBundle in modeData.AdditionRewardBundles)
                {
                    resultData.RewardBundles.AddRange(GetRewardData(rewardBundle, true));
                }
            }
            
            

            //DEBUG data mission
            BaseAchievement[] list = _mission.ActiveMissions.GetAllMission;
            // Sets every active mission's progress to float.MaxValue and saves it, then
            // UpdateMission runs.
            foreach(var active in list)
            {
                active.SetAllProgress(float.MaxValue);
                active.SaveAllProgress();
            }
            _mission.UpdateMission();
            
            // Saved after all grants and mission changes and before the result is handed over.
            _gameData.SaveProfileData();
            
            // The result is keyed by the ModeId of GetCurrentPlayingMode.
            _matchManager.SetMatchResult(_matchManager.GetCurrentPlayingMode.ModeId, resultData);
        }

        public override void Execute(string[] args)
        {
            // Console args are ignored; the base always receives the single scene key
            // "endofmatch".
            base.Execute(new[] {"endofmatch"});
        }

        public override string HelpInfo()
        {
            return "Go to in end of match scene";
        }

        /// <summary>
        /// When won, AddRewardBundle grants the bundle and returns the rewards given. Each row
        /// records the stored quantity and the old one found by subtracting the grant, so holding
        /// 150 after a grant of 50 gives old 100 and new 150. When not won, nothing is granted. One
        /// row is made per tier from its first reward, with old and new both equal to the current
        /// amount.
        /// </summary>
        private List<MatchRewardData> GetRewardData(string bundleId, bool hasWinReward)
        {
            List<MatchRewardData> rewards = new List<MatchRewardData>();
            if (hasWinReward)
            {
                RewardBundle bundle = _rewardManager.GetBundle(bundleId);
                List<Reward> data = _playerStorage.AddRewardBundle(bundleId, "debug");

                foreach (var reward in data)
                {
                    var item = _itemDatabase.GetItemWithId(reward.RewardId);
                    MatchRewardData rw = new MatchRewardData
                    {
                        HasWinReward = hasWinReward,
                        RewardType = item.ItemId,
                        RewardQuantity = reward.GetItemQuantity(true),
                        RewardMessage = bundle.BundleDescription,
                        PlayerMoneyNew = _playerStorage.GetItemWithId(item.ItemId).Quantity,
                        PlayerMoneyOld =
                            _playerStorage.GetItemWithId(item.ItemId).Quantity -
                            reward.GetItemQuantity(true),
                    };
                    rewards.Add(rw);
                }
            }
            else
            {
                RewardBundle bundle = _rewardManager.GetBundle(bundleId);
                List<RewardTier> tiers = bundle.GetRewardTiers;
                foreach (var tier in tiers)
                {
                    // Tiers with no rewards add no row.
                    if (tier.Rewards.Count > 0)
                    {
                        Reward reward = tier.Rewards[0];
                        var item = _itemDatabase.GetItemWithId(reward.RewardId);
                        MatchRewardData rw = new MatchRewardData
                        {
                            HasWinReward = hasWinReward,
                            RewardType = item.ItemId,
                            RewardQuantity = reward.GetItemQuantity(false),
                            RewardMessage = bundle.BundleDescription,
                            PlayerMoneyNew = _playerStorage.GetItemWithId(item.ItemId).Quantity,
                            PlayerMoneyOld =
                                _playerStorage.GetItemWithId(item.ItemId).Quantity,
                        };
                        rewards.Add(rw);
                    }
                }
            }

            return rewards;
        }

        /// <summary>
        /// Splits a ';'-separated pool, skipping empty entries, and returns one entry at random.
        /// Example: "a;;b" yields a or b.
        /// </summary>
        private string GetMessage(string messageGroup)
        {
            string[] separator = new string[] {";"};
            string[] listMessagePool = messageGroup.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
            return listMessagePool[Random.Range(0, listMessagePool.Length)];
        }
    }
}
