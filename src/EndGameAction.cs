/*
 * Builds the end-of-match result when its state is entered. Players are ranked by their team's
 * total round score, and each player's name, rank and opponent reward are recorded. The local
 * player's rank decides which game-mode reward bundles are granted to player storage and which are
 * only listed for display. The result is handed to the match manager, then the state finishes and
 * the PlayMaker action ends. GetRewardData and GetRewardDataForOpponent turn a bundle into display
 * entries: they grant it through storage when it is won, and otherwise list the first reward of
 * each tier.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Localization;
using LanvaTia.TrickBasedCardGame;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Zenject;

public class EndGameAction : BaseGameAction
{
    [Inject]
    MatchManager _match;

    [Inject]
    GameData _gameData;

    [Inject]
    LanvaTia.App.Localization.LocalizationManager _localization;

    [Inject]
    RewardManager _rewardManager;

    [Inject]
    GameItemDatabase _itemDatabase;

    [Inject]
    PlayerStorage _playerStorage;

    [Inject]
    ResourceLoader _resources;

    [Inject]
    AssetManager _assetManager;

    /// <summary>
    /// Reward type written for an opponent chest entry in place of an item id.
    /// </summary>
    public const string Chest_GameItemType = "Chest";

    public override void OnStateEnter()
    {
        // Clears chests cached by an earlier pass, so only chests cached below remain under
        // END_GAME_SEQUENCE.
        _rewardManager.ClearCacheReward(BundleRewardGiveType.END_GAME_SEQUENCE);

        // Distinct ascending list of total scores, so tied players share a rank. Example: scores
        // 5, 12, 12, 30 give [5, 12, 30], so both players on 12 get rank 1 and the player on 30
        // gets rank 2.
        List<int> ordered = Game.Players.OrderBy(p => Game.RoundScore.GetTotalScore(p.Team)).Select(p => Game.RoundScore.GetTotalScore(p.Team)).Distinct().ToList();
        // The player with index 0 is the local player whose rank drives the rewards.
        TrickPlayer player = Game.Players.FirstOrDefault(p => p.GetIndex() == 0);
        int myRank = ordered.IndexOf(Game.RoundScore.GetTotalScore(player.Team));
        
        MatchResultData result = new MatchResultData();

        Game.Players.ForEach(p =>
            {
                MatchPlayerResult playerResult = new MatchPlayerResult();

                int playerScore = Game.RoundScore.GetTotalScore(p.Team);

                playerResult.PlayerIndex = p.GetIndex();
                playerResult.Rank = ordered.IndexOf(playerScore);
                // True only for players ranked strictly worse than the local player. Example: if
                // the local player has rank 1, a player with rank 2 gives true, while players with
                // rank 0 or 1 give false.
                playerResult.HasWinReward = myRank < playerResult.Rank;

                string playerName = string.Empty;
                // Opponents are told apart by a non-empty EnemyID, which selects their localized
                // name, reward bundle and avatar.
                if (!string.IsNullOrEmpty(p.EnemyID))
                {
                    var c_opponentSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
                    var c_opponent = c_opponentSet.Find(p.EnemyID);

                    playerName = _localization.GetString(c_opponent.localizeGroup, c_opponent.localizeKey).ToUpper();

                    // A beaten opponent's reward bundle is granted to the local player's storage
                    // inside GetRewardDataForOpponent.
                    playerResult.RewardBundle = GetRewardDataForOpponent(p.EnemyRewardId, playerResult.HasWinReward);

                    playerResult.PlayerMessage = string.Empty;

                    BundleAI bundleAI = _assetManager.LoadAsset<BundleAI>("ai_avatar", c_opponent.assetName, true);
                    playerResult.AIBundle = bundleAI;
                }
                else
                {
                    // The local player's name comes from a localized string looked up by a numeric
                    // key.
                    playerName = _localization.GetString(-1955869579).ToUpper();
                }

                playerResult.PlayerName = playerName;
                result.PlayerResult.Add(playerResult);
            });

		GameModeData gameMode = _match.GetCurrentPlayingMode;
        result.RewardBundles = new List<MatchRewardData>();
        // myRank is -1 only when IndexOf finds no match; in that case no rank or grand prize
        // rewards are added.
        if (myRank >= 0)
        {
            int rankIndex = 0;

            if (_match.enableEndOfMatchReward)
            {
                // The bundle at the local player's rank is granted, and bundles for better ranks
                // are only listed. Example: with three bundles and myRank 1, bundle 0 is listed,
                // bundle 1 is granted and bundle 2 is skipped.
                foreach (string rankBundleId in gameMode.RankRewardBundles)
                {
                    if (myRank == rankIndex)
                        result.RewardBundles.AddRange(GetRewardData(rankBundleId, true));
                    if (myRank > rankIndex)
                        result.RewardBundles.AddRange(GetRewardData(rankBundleId, false));

                    rankIndex++;
                }
            }

            // The grand prize is granted only for rank 0, the lowest total score.
            if (myRank == 0 && !string.IsNullOrEmpty(gameMode.GrandPrize))
                result.RewardBundles.AddRange(GetRewardData(gameMode.GrandPrize, true));
        }

        // Additional bundles are granted on every pass, whatever the rank.
        if (gameMode.AdditionRewardBundles != null && gameMode.AdditionRewardBundles.Count > 0)
        {
            foreach (string comboBundle in gameMode.AdditionRewardBundles)
                result.RewardBundles.AddRange(GetRewardData(comboBundle, true));
        }

        // Stores the result under the current mode's id before the state ends.
        _match.SetMatchResult(_match.GetCurrentPlayingMode.ModeId, result);

        // FinishState runs the finish hook and unpauses the game before Finish tells PlayMaker
        // that this action is done.
        FinishState();

        Finish();
    }

    /// <summary>
    /// Turns a bundle into display entries. When won, the entries are the granted rewards;
    /// otherwise they preview the first reward of each non-empty tier without granting anything.
    /// </summary>
    List<MatchRewardData> GetRewardData(string bundleId, bool hasWinReward)
    {
        List<MatchRewardData> RewardData = new List<MatchRewardData>();

        var bundle = _rewardManager.GetBundle(bundleId);

        if (hasWinReward)
        {
            // Grants the bundle to storage with the source "play match" and returns the rewards
            // actually given.
            List<LanvaTia.GameKit.RewardSystem.Reward.Reward> rs = _playerStorage.AddRewardBundle(bundleId, "play match");

            foreach (LanvaTia.GameKit.RewardSystem.Reward.Reward r in rs)
            {
                GameItem winItem = _itemDatabase.GetItemWithId(r.RewardId);

                MatchRewardData reward = new MatchRewardData();

                reward.HasWinReward = hasWinReward;

                reward.RewardType = winItem.ItemId;
                reward.RewardQuantity = r.GetItemQuantity(true);
                reward.RewardMessage = bundle.BundleDescription;

                // The Gem balance is read after the grant, and the old value is that balance minus
                // this reward's quantity. Example: 120 gems after a reward of 20 gives an old
                // value of 100.
                reward.PlayerMoneyNew = _playerStorage.GetItemWithId("Gem").Quantity;
                reward.PlayerMoneyOld = reward.PlayerMoneyNew - reward.RewardQuantity;

                reward.RewardBundleID = bundleId;

                RewardData.Add(reward);
            }
        }
        else
        {
            // Preview path: storage is not changed, so the old and new balances below are the same
            // current Gem quantity.
            List<RewardTier> tiers = bundle.GetRewardTiers;

            foreach (RewardTier t in tiers)
            {
                if (t.Rewards.Count > 0)
                {
                    LanvaTia.GameKit.RewardSystem.Reward.Reward r = t.Rewards[0];

                    GameItem winItem = _itemDatabase.GetItemWithId(r.RewardId);

                    MatchRewardData reward = new MatchRewardData();

                    reward.HasWinReward = hasWinReward;

                    reward.RewardType = winItem.ItemId;
                    reward.RewardQuantity = r.GetItemQuantity(false);
                    reward.RewardMessage = bundle.BundleDescription;

                    reward.PlayerMoneyNew = _playerStorage.GetItemWithId("Gem").Quantity;
                    reward.PlayerMoneyOld = _playerStorage.GetItemWithId("Gem").Quantity;

                    reward.RewardBundleID = bundleId;

                    RewardData.Add(reward);
                }
            }
        }

        return RewardData;
    }
    
    /// <summary>
    /// Works like GetRewardData for an opponent's bundle, with two differences: a missing bundle
    /// yields an empty list, and a won chest bundle yields a single chest entry.
    /// </summary>
    List<MatchRewardData> GetRewardDataForOpponent(string bundleId, bool hasWinReward)
    {
        List<MatchRewardData> RewardData = new List<MatchRewardData>();

        var bundle = _rewardManager.GetBundle(bundleId);
        
        if (bundle == null)
            return RewardData;

        if (hasWinReward)
        {
            if (!bundle.IsChest)
            {
                List<LanvaTia.GameKit.RewardSystem.Reward.Reward> rs = _playerStorage.AddRewardBundle(bundleId, "play match");

                foreach (LanvaTia.GameKit.RewardSystem.Reward.Reward r in rs)
                {
                    GameItem winItem = _itemDatabase.GetItemWithId(r.RewardId);

                    MatchRewardData reward = new MatchRewardData();

                    reward.HasWinReward = hasWinReward;

                    reward.RewardType = winItem.ItemId;
                    reward.RewardQuantity = r.GetItemQuantity(true);
                    reward.RewardMessage = bundle.BundleDescription;

                    reward.PlayerMoneyNew = _playerStorage.GetItemWithId("Gem").Quantity;
                    reward.PlayerMoneyOld = reward.PlayerMoneyNew - reward.RewardQuantity;

                    reward.RewardBundleID = bundleId;

                    RewardData.Add(reward);
                }
            }
            else
            {
                Debug.Log("Opponent Reward: Chest");

                // The chest is granted, then cached with its rewards under END_GAME_SEQUENCE for
                // the end-game chest animation.
                List<LanvaTia.GameKit.RewardSystem.Reward.Reward> rs = _playerStorage.AddRewardBundle(bundleId, "play match");

                ChestAnimationInfo chestAnimInfo = new ChestAnimationInfo();
                chestAnimInfo.rewardBundle = bundle;
                chestAnimInfo.rewards = rs;
                _rewardManager.CacheChestForAnimation(BundleRewardGiveType.END_GAME_SEQUENCE, chestAnimInfo);

                MatchRewardData reward = new MatchRewardData();

                // Reads the stored item whose id equals the bundle id. Both balances use its
                // quantity, or 0 when there is no such item.
                InventoryItem item = _playerStorage.GetItemWithId(bundleId);

                reward.HasWinReward = hasWinReward;

                reward.RewardType = Chest_GameItemType;
                reward.RewardQuantity = 1;
                reward.RewardMessage = bundle.BundleDescription;

                reward.PlayerMoneyNew = item == null ? 0 : item.Quantity;
                reward.PlayerMoneyOld = item == null ? 0 : item.Quantity;

                reward.RewardBundleID = bundleId;
                
                reward.IsChest = true;

                RewardData.Add(reward);
            }
        }
        else
        {
            // Same tier preview as in GetRewardData; nothing is granted.
            List<RewardTier> tiers = bundle.GetRewardTiers;

            foreach (RewardTier t in tiers)
            {
                if (t.Rewards.Count > 0)
                {
                    LanvaTia.GameKit.RewardSystem.Reward.Reward r = t.Rewards[0];

                    GameItem winItem = _itemDatabase.GetItemWithId(r.RewardId);

                    MatchRewardData reward = new MatchRewardData();

                    reward.HasWinReward = hasWinReward;

                    reward.RewardType = winItem.ItemId;
                    reward.RewardQuantity = r.GetItemQuantity(false);
                    reward.RewardMessage = bundle.BundleDescription;

                    reward.PlayerMoneyNew = _playerStorage.GetItemWithId("Gem").Quantity;
                    reward.PlayerMoneyOld = _playerStorage.GetItemWithId("Gem").Quantity;

                    reward.RewardBundleID = bundleId;

                    RewardData.Add(reward);
                }
            }
        }
        return RewardData;
    }
}
