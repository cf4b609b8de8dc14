using System;
using LanvaTia.TrickBasedCardGame;
using UnityEngine;
using HutongGames.PlayMaker.Actions;
namespace LanvaTia.Console
{
	/// <summary>
	/// The game result commands below only register console entries; none of them acts yet.
	/// </summary>
	[Category("In game", "Game result")]
	[Alias("WinGame")]
	public class GameResultWinGameCommand : DebugConsoleCommand
	{
		public GameResultWinGameCommand()
		{
		}

		/// <summary>
		/// Execute is empty; running this command changes nothing.
		/// </summary>
		public override void Execute(string[] args)
		{
			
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
		/// <summary>
		/// Score fields are declared but Execute never reads them.
		/// </summary>
		public int player_1_score;
		public int player_2_score;
		public int player_3_score;
		public int player_4_score;
		public GameResultRankRoundCommand()
		{
		}

		/// <summary>
		/// Execute has no body, so the entered scores have no effect.
		/// </summary>
		public override void Execute(string[] args)
		{
			
		}

		public override string HelpInfo()
		{
			return "End the current round with specific score";
		}
	}
}
