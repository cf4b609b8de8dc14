/*
 * Extension methods on CardGameManager that report the rank and total score of a player's team, as
 * read from the manager's RoundScore.
 */
using System;
using System.Linq;
using LanvaTia.TrickBasedCardGame;

public static class CardGameManagerExt
{
    public static int PlayerRank(this LanvaTia.TrickBasedCardGame.CardGameManager manager, TrickPlayer player)
    {
        var rank = manager.RoundScore.GetRank(player.Team);
        return (rank);
    }
    /// <summary>
    /// Ranks by distinct score in ascending order, so tied teams share a rank and the lowest score
    /// is rank 0. With round scores 10, 30 and 30, both 30-teams get 1. Returns -1 when the team
    /// has no entry, and round -1 means the current RoundNumber.
    /// </summary>
    public static int PlayerRankAtRound(this LanvaTia.TrickBasedCardGame.CardGameManager manager,TrickPlayer player, int round = -1)
    {
        if(round == -1)
        {
            round = manager.RoundNumber;
        }
        var rankGroup = manager.RoundScore.teamScores.GroupBy(n => manager.RoundScore.GetScore(n.Key, round), n => n.Key);
        var orderedKeys = rankGroup.Select(g => g.Key).OrderBy(o => o).ToList();
        foreach (var group in rankGroup)
        {
            if(group.Contains(player.Team))
            {
                return orderedKeys.IndexOf(group.Key);
            }
        }
        return -1;
    }
    public static int PlayerScore(this LanvaTia.TrickBasedCardGame.CardGameManager manager, TrickPlayer player)
    {
        var teamScore = manager.RoundScore.GetTotalScore(player.Team);
        return (teamScore);
    }
}
