using System.Collections.Generic;

/// <summary>
/// One column of the scoreboard: a seat's name, its score per round, its total and its rank
/// (0 is first).
/// </summary>
public class ScoreboardViewPlayerData
{
    public int playerId;
    public string playerName;
    public List<int> scores = new List<int>();
    public int totalScore;
    public int rank;
}
