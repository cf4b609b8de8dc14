/*
 * Keeps each team's score per round, keyed by the Team object. SetupRound appends a zero slot for
 * every team once per round, so round n lives at index n-1. SetScore and GetScore throw when that
 * round was never set up. GetScores creates a team's list on first use. Totals add every slot, and
 * GetRank orders teams by total.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class RoundScore : Object {
    public Dictionary<LanvaTia.TrickBasedCardGame.Team, List<int>> teamScores = new Dictionary<LanvaTia.TrickBasedCardGame.Team, List<int>>(4);

    public RoundScore() {
    }

    public void SetupRound(LanvaTia.TrickBasedCardGame.CardGameManager game) {
        for(int i=0; i < game.Teams.Count; i++)
        {
            var team = game.Teams[i];
            var scores = GetScores(team); // always add currently; in the past, we used to check "Contain" the team first, not every round has every team, i think it's correct to add every round
            scores.Add(0);
        }
    }

    public void SetScore(LanvaTia.TrickBasedCardGame.Team team, int roundNum, int score) {
        var scores = GetScores(team);
        // roundNum is one-based; round 1 writes index 0.
        scores[roundNum-1] = score;
    }

    /// <summary>
    /// Reads the slot for the manager's current round number.
    /// </summary>
    public int GetCurrentRoundScore(LanvaTia.TrickBasedCardGame.Team team, LanvaTia.TrickBasedCardGame.CardGameManager game)
    {
        int roundNum = game.RoundNumber;
        return GetScore(team, roundNum);
    }

    public int GetScore(LanvaTia.TrickBasedCardGame.Team team, int roundNum)
    {
        var scores = GetScores(team);
        return scores[roundNum-1];
    }

    public List<int> GetScores(LanvaTia.TrickBasedCardGame.Team team)
    {
        if (!teamScores.ContainsKey(team))
            teamScores.Add(team, new List<int>(13)); //won't have more than 13 rounds
        return teamScores[team];
    }

    public int GetTotalScore(LanvaTia.TrickBasedCardGame.Team team)
    {
        int score = 0;
        var scores = GetScores(team);
        for (int i=0; i < scores.Count; i++)
            score += scores[i];
        return score;
    }

    public Dictionary<LanvaTia.TrickBasedCardGame.Team, int> GetTeamTotalScore()
    {
        Dictionary<LanvaTia.TrickBasedCardGame.Team, int> ret = new Dictionary<LanvaTia.TrickBasedCardGame.Team, int>(4);
        foreach (var kv in teamScores)
        {
            ret.Add(kv.Key, GetTotalScore(kv.Key));
        }
        return ret;
    }

    /// <summary>
    /// Ranks ascend from the lowest total, and tied teams share a rank. Example: totals 120, 80 and
    /// 80 give rank 0 to both 80s and rank 1 to 120. A team missing from the table gets -1.
    /// </summary>
    public int GetRank(LanvaTia.TrickBasedCardGame.Team team)
    {
        var grouped = teamScores.GroupBy(n => GetTotalScore(n.Key), n => n.Key);
        List<int> sortedTotals = grouped.Select(g => g.Key).OrderBy(o => o).ToList();
        foreach (var g in grouped) {
            if (g.Contains(team)) {
                return sortedTotals.IndexOf(g.Key);
            }
        }
        return -1;
    }
}
