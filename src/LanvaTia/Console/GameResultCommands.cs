using System;
using LanvaTia.TrickBasedCardGame;
using UnityEngine;
using HutongGames.PlayMaker.Actions;
namespace LanvaTia.Console
{
	/// <summary>
	/// The game result commands end the running match's round at its trick in play, with the round scores they name
	/// (the lowest wins): a won round gives the player 0 and each other seat 26, as a moon shot does, a lost round the
	/// reverse, a tie 0 each; a won or lost game gives the losing seats the score that ends the match.
	/// </summary>
	[Category("In game", "Game result")]
	[Alias("WinGame")]
	public class GameResultWinGameCommand : DebugConsoleCommand
	{
		public GameResultWinGameCommand()
		{
		}

		public override void Execute(string[] args)
		{
			int end = GameResultCommand.EndScore;
			GameResultCommand.EndRound(0, end, end, end);
		}

		public override string HelpInfo()
		{
			return "GameResultCommand";
		}
	}

	[Category("In game", "Game result")]
	[Alias("LoseGame")]
	public class GameResultLoseGameCommand : DebugConsoleCommand
	{
		public GameResultLoseGameCommand()
		{
		}

		public override void Execute(string[] args)
		{
			GameResultCommand.EndRound(GameResultCommand.EndScore, 0, 0, 0);
		}

		public override string HelpInfo()
		{
			return "GameResultCommand";
		}
	}

	[Category("In game", "Game result")]
	[Alias("WinRound")]
	public class GameResultWinRoundCommand : DebugConsoleCommand
	{
		public GameResultWinRoundCommand()
		{
		}

		public override void Execute(string[] args)
		{
			GameResultCommand.EndRound(0, 26, 26, 26);
		}

		public override string HelpInfo()
		{
			return "GameResultCommand";
		}
	}

	[Category("In game", "Game result")]
	[Alias("LoseRound")]
	public class GameResultLoseRoundCommand : DebugConsoleCommand
	{
		public GameResultLoseRoundCommand()
		{
		}

		public override void Execute(string[] args)
		{
			GameResultCommand.EndRound(26, 0, 0, 0);
		}

		public override string HelpInfo()
		{
			return "GameResultCommand";
		}
	}

	[Category("In game", "Game result")]
	[Alias("TieRound")]
	public class GameResultTieRoundCommand : DebugConsoleCommand
	{
		public GameResultTieRoundCommand()
		{
		}

		public override void Execute(string[] args)
		{
			GameResultCommand.EndRound(0, 0, 0, 0);
		}

		public override string HelpInfo()
		{
			return "GameResultCommand";
		}
	}

	[Category("In game", "Game result")]
	[Alias("ScoreRound")]
	public class GameResultRankRoundCommand : DebugConsoleCommand
	{
		public int player_1_score;
		public int player_2_score;
		public int player_3_score;
		public int player_4_score;
		public GameResultRankRoundCommand()
		{
		}

		public override void Execute(string[] args)
		{
			GameResultCommand.EndRound(player_1_score, player_2_score, player_3_score, player_4_score);
		}

		public override string HelpInfo()
		{
			return "End the current round with specific score";
		}
	}
}
