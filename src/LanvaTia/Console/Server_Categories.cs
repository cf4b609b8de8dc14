/*
 * Debug-console commands for inspecting a running card game and for jumping the star-map story to
 * a chosen point. The hand commands read the card game manager from PlayMaker's global "GameMgr"
 * variable and log card IDs through a shared static helper. The star-map command encodes its
 * target as one display string and parses it back into a story step, map id and node. It then
 * completes the earlier constellation graphs and advances the current one. Non-consumable rewards
 * are taken back from every map, rewards are granted again for the nodes now counted as reached,
 * and the profile is saved.
 */
using System;
using System.Collections.Generic;
using Zenject;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.Console;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.App;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using HutongGames.PlayMaker;
using LanvaTia.GameKit.StarMap;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.QuestSystem.Core;
using LanvaTia.GameKit.QuestSystem.Graph;

namespace LanvaTia.Console
{
    internal class PrintPlayerHandCommand
    {
        /// <summary>
        /// Logs one seat as "Player N's hand : (id)-(id)-(id)", with a dash between IDs but none
        /// after the last; an index with no player logs nothing.
        /// </summary>
        public static void PrintPlayer(int index)
        {
            // The manager is the value of the PlayMaker global object variable GameMgr, cast to
            // CardGameManager.
            var game = (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value;
            TrickPlayer player = game.GetPlayerAtIndex(index);
            if (player != null)
            {
                var message = string.Format("Player {0}'s hand : ", index);
                for (int i = 0; i < player.GetHand().GetCards().Count; i++)
                {
                    var card = player.GetHand().GetCards()[i];
                    message += string.Format("({0})", card.UniqueID);
                    if (i != player.GetHand().GetCards().Count - 1)
                    {
                        message += "-";
                    }
                }
                DebugConsole.LogNote(message);
            }
        }

        public static string HelpInfo()
        {
            return "Print out the player current hand card"+
                           "\n'print player hand.[seat-index]' to print out specific player card" +
                           "\n'print player hand.all' to print all player's hand card";
        }
    }

    [Category("In game", "Print player hand"), Alias("All")]
    internal class PrintPlayerHandAllCommand : DebugConsoleCommand
    {
        public override void Execute(string[] args)
        {
            var game = (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value;
            // Prints one line per entry in game.Players, in that collection's order.
            foreach (var p in game.Players)
            {
                PrintPlayerHandCommand.PrintPlayer(p.GetIndex());
            }
        }

        public override string HelpInfo()
        {
            return PrintPlayerHandCommand.HelpInfo();
        }
    }

    [Category("In game", "Print player hand"), Alias("Index")]
    internal class PrintPlayerHandIndexCommand : DebugConsoleCommand
    {
        public int PlayerIndex;

        public override void Execute(string[] args)
        {
            var game = (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value;
            // Only seats 0 to 3 are accepted; any other value, such as 7 or -1, prints seat 0
            // instead.
            if (PlayerIndex >= 0 && PlayerIndex <= 3)
            {
                PrintPlayerHandCommand.PrintPlayer(PlayerIndex);
            }
            else
            {
                PrintPlayerHandCommand.PrintPlayer(0);
            }
        }

        public override string HelpInfo()
        {
            return PrintPlayerHandCommand.HelpInfo();
        }
    }

    [Category("StarMap"), Alias("Process To StarMap")]
    public class ProcessToStarMapNodeCommand : DebugConsoleCommand
    {
        /// <summary>
        /// _inventory and _playerStorage are both PlayerStorage injections: rewards are added
        /// through _playerStorage and removed through _inventory.
        /// </summary>
        [Inject] private StarMapSystem _starMap; 
        [Inject] private PlayerStorage _inventory;
        [Inject] private GameData _gameData;

        [Inject] private RewardManager _rewardManager;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private GameItemDatabase _itemDatabase;
        [Inject] private QuestManager _questManager;
        [Inject] private GraphFSMManager _fsmManager;

        /// <summary>
        /// Holds one of the strings built by StrStoryProcess, for example "5 -Lv A -Star 2" for
        /// step 5 on map A, node 2.
        /// </summary>
        public string StoryPrcess;
       
        public int StoryPrcessNumber
        {
            get
            {
                try
                {
                    // StrSimple turns "5 -Lv A -Star 2" into "5|A|2", and field 0 gives 5; a null,
                    // short or non-numeric value throws here and the property returns 0.
                    var value = StrSimple(StoryPrcess);
                    return Convert.ToInt32(value.Split('|')[0]);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private string StarMapId
        {
            get
            {
                try
                {
                    var value = StrSimple(StoryPrcess);
                    // The middle field, "A" in that example, or empty when parsing fails.
                    return value.Split('|')[1];
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        private int StarNode
        {
            get
            {
                try
                {
                    var value = StrSimple(StoryPrcess);
                    // The last field, the node within the map (2 in the example), or 0 when
                    // parsing fails.
                    return Convert.ToInt32(value.Split('|')[2]);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        public string StrStoryProcess(int star ,string starMapId , int starNode)
        {
            // The three parsing properties read this format back, so " -Lv " and " -Star " must
            // match the separators that StrSimple replaces.
            return string.Format("{0} -Lv {1} -Star {2}", star , starMapId , starNode); 
        }

        public string StrSimple(string strStory)
        {
            return strStory.Replace(" -Lv ", "|").Replace(" -Star ", "|");
        }

        public override List<string> ValuesOf(string fieldName)
        {
            var listValue = new List<string>();
            switch (fieldName)
            {
                case "StoryPrcess":
                    // The step count keeps running across maps while node numbers restart: with
                    // maps X of 3 nodes and Y of 2, steps 1 to 3 are X nodes 1 to 3 and steps 4
                    // and 5 are Y nodes 1 and 2.
                    int step = 0;
                    foreach (var starmap in _starMap.models)
                    {
                        for (int i = 1 ; i <= starmap.nodes.Count ;i++)
                        {
                            step++;
                            listValue.Add(StrStoryProcess(step, starmap.Id, i));
                        }
                    }
                    return listValue;
                default:
                    return base.ValuesOf(fieldName);
            }
        }

        public override void Execute(string[] args)
        {
            // The chosen map's level becomes the profile's star-map level and is the reference for
            // classifying every map in the loop below.
            var value = _starMap.LevelBy(StarMapId);

            UserStarMap starmap = _gameData.GetProfileData<UserStarMap>();
            starmap.level = value;

            // Step ranges choose the graph: 1–3 Constellation_1, 4–9 _2, 10–17 _3, 18–26 _4, 27–36
            // _5. For later graphs, earlier graphs are forced complete, the graph is started and
            // the step is rebased, so step 12 runs Constellation_3 and advances it to state 3.
            // Steps above 36 only complete graphs 1 to 5.
            if (StoryPrcessNumber <= 3)
            {
                var fsm = _fsmManager.GetRunningFSM("Constellation_1");
                if (fsm != null) fsm.AdvanceToState(StoryPrcessNumber, 0);
            }
            else if (StoryPrcessNumber <= 9)
            {
                AdvanceCompleteMap(1);
                _fsmManager.RunGraph("Constellation_2", "Constellation_2");
                var fsm = _fsmManager.GetRunningFSM("Constellation_2");
                if (fsm != null) fsm.AdvanceToState(StoryPrcessNumber - 3, 0);
            }
            else if (StoryPrcessNumber <= 17)
            {
                AdvanceCompleteMap(2);
                _fsmManager.RunGraph("Constellation_3", "Constellation_3");
                var fsm = _fsmManager.GetRunningFSM("Constellation_3");
                if (fsm != null) fsm.AdvanceToState(StoryPrcessNumber - 9, 0);
            }
            else if (StoryPrcessNumber <= 26)
            {
                AdvanceCompleteMap(3);
                _fsmManager.RunGraph("Constellation_4", "Constellation_4");
                var fsm = _fsmManager.GetRunningFSM("Constellation_4");
                if (fsm != null) fsm.AdvanceToState(StoryPrcessNumber - 17, 0);
            }
            else if (StoryPrcessNumber <= 36)
            {
                AdvanceCompleteMap(4);
                _fsmManager.RunGraph("Constellation_5", "Constellation_5");
                var fsm = _fsmManager.GetRunningFSM("Constellation_5");
                if (fsm != null) fsm.AdvanceToState(StoryPrcessNumber - 26, 0);
            }
            else
            {
                AdvanceCompleteMap(5);
            }

            // From step 53 on, graphs 1 to 7 are also forced complete.
            if (StoryPrcessNumber >= 53)
            {
                AdvanceCompleteMap(7);
            }

            // Rewards are taken back while each map still holds its old progress, because the next
            // loop changes CurrentNode and the finished state that ReturnReward reads.
            foreach (var c in _starMap.models)
            {
                ReturnReward(c);
            }

            // Maps below the chosen level finish with every node, the map at that level resets to
            // StarNode, and higher maps reset; each map then grants rewards for the nodes it now
            // counts as reached.
            foreach (var c in _starMap.models)
            {
                var level = _starMap.LevelBy(c.Id);
                if (level < value)
                {
                    c.Finish();
                    c.CurrentNode = c.TotalNodes;
                }
                else if (level == value)
                {
                    c.Reset();
                    c.CurrentNode = StarNode;
                }
                else
                {
                    c.Reset();
                }

                ReceiveReward(c);
            }

            _inventory.RemoveItem("Star");
            // The profile is saved once, after all map and inventory changes.
            _gameData.SaveProfileData();
        }

        private void AdvanceCompleteMap(int index)
        {
            // Covers Constellation_1 up to Constellation_index, so index 3 touches graphs 1, 2 and
            // 3; missing graphs and graphs already recorded as complete are skipped.
            for (int i = 1 ; i <= index ;i++)
            {
                var fsm = _fsmManager.GetFSM(string.Format("Constellation_{0}", i));
                if (fsm != null && !_fsmManager.HasFsmComplete(fsm.GraphName))
                {
                    fsm.AdvanceToComplete();
                }
            }    
        }

        public override string HelpInfo()
        {
            // Describes the map parsed from the current selection; when no map matches, a prompt
            // is returned instead.
            var starmap = _starMap.ConstellationModel(StarMapId);
            var level = _starMap.LevelBy(StarMapId);
            if (starmap == null)
            {
                return "Please select a Star Map";
            }
            var totalNodes = starmap.TotalNodes;
            return string.Format("StarMap: {0} - Level: {1} | Total Nodes: {2}", StarMapId, level, totalNodes);
        }

        private void ReceiveReward(ConstellationModel constel)
        {
            // Nodes are numbered from 1 to TotalNodes; a finished map counts every node, otherwise
            // only nodes up to CurrentNode count.
            for (var i = 1; i <= constel.TotalNodes; i++)
            {
                if (constel.IsFinished || i <= constel.CurrentNode)
                {
                    NodeModel nodeModel = constel.NodeBy(i);
                    if (nodeModel != null)
                    {
                        ReceiveReward(nodeModel);
                    }
                }
            }
        }

        private void ReceiveReward(NodeModel node)
        {
            foreach (var rewardId in node.rewards)
            {
                // Each reward id on the node is added as a bundle with the source label "chest
                // reward".
                _playerStorage.AddRewardBundle(rewardId, "chest reward");
            }
        }

        private void ReturnReward(ConstellationModel constel)
        {
            for (var i = 1; i <= constel.TotalNodes; i++)
            {
                if (constel.IsFinished || i <= constel.CurrentNode)
                {
                    NodeModel nodeModel = constel.NodeBy(i);
                    ReturnReward(nodeModel);
                }
            }
        }

        private void ReturnReward(NodeModel node)
        {
            foreach (string rewardId in node.rewards)
            {
                ReturnReward(rewardId);
            }
        }

        private void ReturnReward(string rewardId)
        {
            var rewardBundle = _rewardManager.GetBundle(rewardId);
            // Unknown bundle ids are skipped without saving.
            if (rewardBundle == null) return;

            var rewards = _rewardManager.GetRewards(rewardId, "debug");
            foreach (var reward in rewards)
            {
                var item = _itemDatabase.GetItemWithId(reward.RewardId);
                // Only non-consumable items from the bundle are removed; consumables it granted
                // stay. The profile is saved after each bundle.
                if (item.UsageType == UsageType.NonConsumable)
                {
                    _inventory.RemoveItem(item.ItemId);
                }
            }
            _gameData.SaveProfileData();
        }
    }
}
