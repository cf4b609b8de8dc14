/*
 * Draws the score grid. Rows are reused by child index and created from the prefab when there are
 * more rounds than rows, and each player's scores fill that player's column down the rows. It also
 * points the animation's last-round slots at the final row each player reaches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreboardScrollView : MonoBehaviour
{
	[SerializeField] private ScoreboardRowItem _prefabRowItem;
	[SerializeField] private RectTransform _container;
	[SerializeField] private Vector2 _rowSize;
	[SerializeField] private ScoreboardAnim _scoreboardAnim;

	public void InitWithScoreData(List<ScoreboardViewPlayerData> listData)
	{
		// Hides every row first, so only the rows up to the longest score list become visible
		// again.
		HideAllRowItem();
		int playerIndex = 0;
		foreach (var player in listData)
		{
			ScoreboardRowItem row = null;
			int scoreIdx = 0;
			foreach (var score in player.scores)
			{
				if (scoreIdx >= _container.childCount)
				{
						row = Instantiate(_prefabRowItem);
						if (row != null)
						{
							row.transform.SetParent(_container);
							row.transform.localScale = Vector3.one;
							row.GetComponent<UnityEngine.UI.GridLayoutGroup>().cellSize = _rowSize;
						}
				}
				else
				{
					row = _container.GetChild(scoreIdx).GetComponent<ScoreboardRowItem>();
				}
				if (row != null)
				{
					row.SetRound(scoreIdx + 1);
					row.gameObject.SetActive(true);
					row.Set(playerIndex, score);
					// Overwritten for each score, so after the loops slot 0 and each player's slot
					// refer to the last round reached.
					_scoreboardAnim.ObjectLastRound[0] = row.LabelRound();
					_scoreboardAnim.ObjectLastRound[playerIndex + 1] = row.TMPLabelPlayerScores(playerIndex);
				}

				scoreIdx++;
			}
			playerIndex++;
		}
	}

	private void HideAllRowItem()
	{
		foreach (RectTransform child in _container)
		{
			child.gameObject.SetActive(false);
		}
	}
}
