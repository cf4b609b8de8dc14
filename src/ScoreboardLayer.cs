/*
 * Scoreboard dialog used at game start, at round end and at match end. It shows the rule text,
 * takes its title from the first extra argument, and switches its button text between close and
 * next round. Its header override sizes the animation's slots and redraws the headers after
 * reordering the list.
 */
using TMPro;
using UnityEngine;
using DG.Tweening;

public class ScoreboardLayer : ScoreboardBaseLayer
{
	[SerializeField] protected TextMeshProUGUI _lbHowToPlayDesc;
	[SerializeField] protected TextMeshProUGUI _lbButton;
	[SerializeField] private ScoreboardAnim _scoreboardAnim;
    [SerializeField] private ScoreboardPageItem _scoreboardPageItem;

    public enum TypeTitle
    {
        PLayGame,
        RoundComplete,
        MatchComplete
    }

    public override void SetGameRule(string rule, params object[] args)
	{
        // Recomputes the page layout each time the rule is set, which happens on every InitLayer.
        _scoreboardPageItem.SetupListView();
		_lbHowToPlayDesc.text = rule;
		// Without extra args the title stays as it is. Otherwise args[0] must be a TypeTitle,
		// because it is cast directly.
		if (args.Length == 0)
			return;

		switch ((TypeTitle)args[0])
		{
            case TypeTitle.PLayGame:
			_lbTitle.text = _localization.GetString("HOW_TO_PLAY");
			break;

			case TypeTitle.RoundComplete:
				_lbTitle.text = _localization.GetString("ROUND_COMPLETE");
				break;

			case TypeTitle.MatchComplete:
                _lbTitle.text = _localization.GetString("MATCH_COMPLETE");
				break;

			default:
				break;
		}
	}

	public void EnableClose()
	{
        // Resets the animation, then moves the title back to its start height over 0.1 seconds.
        // The title state starts only after that move ends.
        _scoreboardAnim.AnimReset();
        _lbButton.text = _localization.GetString("CLOSE");
        _scoreboardAnim.TitleAnimation.transform.DOLocalMoveY(_scoreboardAnim.StartAnimPosition.transform.localPosition.y, 0.1f).SetEase(Ease.Linear).OnComplete(() => {
            _scoreboardAnim.StateAnimtion(ScoreboardAnim.StateAnim.Title);
        });
	}

	public void EnableNext()
	{
		_lbButton.text = _localization.GetString("NEXT_ROUND");
	}

    public override void SetPlayerHeaders(System.Collections.Generic.List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        base.SetPlayerHeaders(listPlayerViewData);
        // One slot per player, plus slot 0 for the round label. The scroll view fills these slots
        // with labels from the last row after this method returns.
        _scoreboardAnim.ObjectLastRound = new GameObject[listPlayerViewData.Count + 1];
        // Swaps the first two entries in place, so the header order differs from the row order;
        // with fewer than two players the list is left as it is.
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

    public override void OnHide(params object[] args)
    {
        // Only resets the animation. The base OnHide, with its onDismiss call and FSM event, is
        // not called from here.
        _scoreboardAnim.AnimReset();
    }
}
