/*
 * One scoreboard row, with a round number label and one score label per player column. Set and
 * TMPLabelPlayerScores ignore column indexes past the label count, and the latter returns null for
 * them. Columns that are never written keep their previous text.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class ScoreboardRowItem : MonoBehaviour
{
    [SerializeField] public TextMeshProUGUI _lbRound;
    [SerializeField] public List<TextMeshProUGUI> _listLabelPlayerScores;

    public void SetAll(List<int> scores)
    {
        int idx = 0;
        int size = _listLabelPlayerScores.Count;
        // Writes scores into the columns from the left and stops at the label count.
        foreach (var it in scores)
        {
            if (idx >= size)
                break;
            _listLabelPlayerScores[idx].text = it.ToString();
            idx++;
        }
    }

    public void Set(int playerIndex, int score)
    {
        if (playerIndex >= _listLabelPlayerScores.Count)
            return;

        _listLabelPlayerScores[playerIndex].text = score.ToString();
    }

    public void SetRound(int round)
    {
        _lbRound.text = round.ToString();
    }

    public GameObject LabelRound()
    {
        return _lbRound.gameObject;
    }

    public GameObject TMPLabelPlayerScores(int playerIndex)
    {
        if (playerIndex >= _listLabelPlayerScores.Count)
            return null;
        return _listLabelPlayerScores[playerIndex].gameObject;
    }
}
