using System.Collections.Generic;

namespace LanvaTia.GameKit.Match.GameMode
{
    /// <summary>
    /// One game mode of the main menu pager. GameRuleId is the key of the rules in
    /// CardGameData.gameTypes. RankRewardBundles is indexed by the player's rank; GrandPrize goes to
    /// rank 0 and AdditionRewardBundles to every rank. Background names the card's panel art.
    /// </summary>
    public class GameModeData
    {
        public string ModeId;
        public string GameRuleId;
        public GameModeCost Costs;
        public List<string> RankRewardBundles;
        public List<string> AdditionRewardBundles;
        public string GrandPrize;
        public string Background;
    }
}
