/*
 * End-of-match scoreboard that adds a rank badge under each header column. Its header override
 * redraws the names after reordering the list, sets the badges from that same order, and replays
 * the title animation.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ScoreboardResultLayer : ScoreboardBaseLayer
{
    [SerializeField] private List<ScoreboardRankItem> _listLabelRankItem;
    [SerializeField] public GameObject Container; 
    [SerializeField] private ScoreboardAnim _scoreboardAnim;
    [SerializeField] private ScoreboardPageItem _scoreboardPageItem;
    private void Start()
    {
        // Pages are laid out once, when the object starts, not on each InitLayer.
        _scoreboardPageItem.SetupListView();
    }

    public override void SetPlayerHeaders(System.Collections.Generic.List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        base.SetPlayerHeaders(listPlayerViewData);
        // Slot 0 holds the round label and slots 1 to n hold each player's last score label. The
        // scroll view fills them after this method runs.
        _scoreboardAnim.ObjectLastRound = new GameObject[listPlayerViewData.Count + 1];
        SortListItem(listPlayerViewData);

        int idx = 0;
        int size = _listLabelPlayerName.Count;
        foreach (var it in listPlayerViewData)
        {
            if (idx >= size)
                break;
            _listLabelPlayerName[idx].Set(it.playerName, it.totalScore);
            idx++;
        }

        // Badges follow the reordered list, so each badge sits under the matching name.
        SetRank(listPlayerViewData);
    }

    public System.Collections.Generic.List<ScoreboardViewPlayerData> SortListItem(System.Collections.Generic.List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        if (listPlayerViewData.Count < 2)
            return listPlayerViewData;
        ScoreboardViewPlayerData tmp = listPlayerViewData[0];
        listPlayerViewData[0] = listPlayerViewData[1];
        listPlayerViewData[1] = tmp;
        return listPlayerViewData;
    }


    public void SetRank(List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        _scoreboardAnim.AnimReset();
        int idxRank = 0;
        // Stops at the smaller of the data count and the badge count. Each badge reads its rank
        // value as a zero-based index.
        int size = _listLabelRankItem.Count;
        foreach (var it in listPlayerViewData)
        {
            if (idxRank >= size)
                break;
            _listLabelRankItem[idxRank].SetRank(it.rank);
            idxRank++;
        }
        _scoreboardAnim.TitleAnimation.transform.DOLocalMoveY(_scoreboardAnim.StartAnimPosition.transform.localPosition.y, 0.1f).SetEase(Ease.Linear).OnComplete(() => {
        _scoreboardAnim.StateAnimtion(ScoreboardAnim.StateAnim.Title);
    });
    }

    public override void OnHide(params object[] args)
    {
        _scoreboardAnim.AnimReset();
    }
}
