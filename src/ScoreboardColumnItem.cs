/*
 * Shows one player's name and total score in a scoreboard header column. Set writes both labels,
 * and the total is displayed as plain integer text.
 */
using TMPro;
using UnityEngine;

public class ScoreboardColumnItem : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _lbPlayerName;
    [SerializeField] private TextMeshProUGUI _lbTotalScore;

    public void Set(string playerName, int totalScore)
    {
        SetName(playerName);
        SetTotalScore(totalScore);
    }

    public void SetName(string playerName)
    {
        _lbPlayerName.text = playerName;
    }

    public void SetTotalScore(int totalScore)
    {
        _lbTotalScore.text = totalScore.ToString();
    }
}
