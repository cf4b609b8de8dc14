using UnityEngine;
using System.Collections.Generic;

public class AudioDefine
{
	public const string BUNDLE_NAME = "audio";

	/// <summary>
	/// Maps each sound key to its asset name in the "audio" bundle; several keys may share one
	/// asset, as Appear and Separate both use the separate clip.
	/// </summary>
	public static readonly Dictionary<AudioKeys, string> ALL_AUDIO = new Dictionary<AudioKeys, string> ()
	{
		{ AudioKeys.Background, "simple hearts music" },
		{ AudioKeys.ButtonPressed, "button pressed" },
		{ AudioKeys.PopupShow, "popup show" },

		{ AudioKeys.ShuffleCard_Appear, "shuffle card - separate" },
		{ AudioKeys.ShuffleCard_Shuffle, "shuffle card - shuffle" },
		{ AudioKeys.ShuffleCard_Separate, "shuffle card - separate" },
		{ AudioKeys.ShuffleCard_Deal, "shuffle card - deal" },
		{ AudioKeys.ShuffleCard_Disappear, "shuffle card - disappear" },
		{ AudioKeys.BrokenHeart, "broken heart" },
		{ AudioKeys.MainSuitScale, "main suit scale" },

		{ AudioKeys.ShootTheMoon_Appear, "shoot the moon - appear" },
		{ AudioKeys.ShootTheMoon_Bullet, "shoot the moon - bullet" },
		{ AudioKeys.ShootTheMoon_Disappear, "shoot the moon - disappear" },

		{ AudioKeys.HeartCounter, "heart counter" },
		{ AudioKeys.FanviewShowup, "fanview show up" },
		{ AudioKeys.TrickComplete, "trick complete" },

		{ AudioKeys.PlayerPlaysCard, "player plays card" },
		{ AudioKeys.OpponentPlaysCard, "opponent plays card" },
		{ AudioKeys.CardUpInHand, "cards up in hand" },

		{ AudioKeys.PassCardUIOn, "pass card ui - on" },
		{ AudioKeys.PassCardOffTheTable, "pass cards - off the table" },

		{ AudioKeys.PlayerTouchCard, "player touch card" },
		{ AudioKeys.WrongCardSelect, "wrong card select" },

		{ AudioKeys.PlayerWin, "player win" },
		{ AudioKeys.PlayerLose, "player lose" }
	};
}
