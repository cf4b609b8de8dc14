/*
 * Shows a zero-based rank as a badge. The rank selects the sprite and the text colors, and the
 * number shown is rank + 1 with its English ordinal suffix.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScoreboardRankItem : MonoBehaviour
{
	[SerializeField] private TextMeshProUGUI _rankNumber;
	[SerializeField] private TextMeshProUGUI _rankOrdinal;
	[SerializeField] private Sprite[] _imageIconRank;
	[SerializeField] private TextMeshProUGUI[] _tmpRankNumber;
	[SerializeField] private TextMeshProUGUI[] _tmpOrdinalNumber;

	private static Dictionary<char, string> _ordinalMap = new Dictionary<char, string>() {
		{ '1', "st" },
		{ '2', "nd" },
		{ '3', "rd" },
	};

	public void SetRank(int rank)
	{
		var img = GetComponent<Image>();
		// rank must be a valid index into the sprite array and both color arrays.
		img.sprite = _imageIconRank[rank];

		var i = rank + 1;
		_rankNumber.text = i.ToString();
		_rankOrdinal.text = GetRankOrdinalByRank(i);

		var tmpRank = _rankNumber.GetComponent<TextMeshProUGUI>();
		tmpRank.color = _tmpRankNumber[rank].color;

		var tmpOrdinal = _rankOrdinal.GetComponent<TextMeshProUGUI>();
		tmpOrdinal.color = _tmpOrdinalNumber[rank].color;
	}

	/// <summary>
	/// Reads the last digit to choose st, nd or rd, except that a tens digit of 1 gives th. So 1 is
	/// st, 12 is th, 22 is nd and 13 is th.
	/// </summary>
	private string GetRankOrdinalByRank(int rank)
	{
		var n = rank.ToString();
		var r = string.Empty;
		var last = n[n.Length - 1];
		if (_ordinalMap.ContainsKey(last))
		{
			r= _ordinalMap[last];
			if (n.Length > 1)
			{
				var penultimate = n[n.Length - 2];
				if (penultimate == '1')
					r = "th";
			}
		}
		else
		{
			r = "th";
		}
		return r;
	}
}
