/*
 * Chooses between the new-round state and the end-of-game state by testing the config's win
 * condition. For Score it tests the highest team total among the players, and for Round it tests
 * the round number. Any other condition never ends the game.
 */
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class CheckForEndOfGame : NextState
	{
		private CardGameState m_NewRound;
		private CardGameState m_EndGameState;

		private EndOfGameConfig m_Config;

		public CheckForEndOfGame (CardGameState newRound, CardGameState endOfGame, EndOfGameConfig endOfGameConfig)
		{
			m_NewRound = newRound;
			m_EndGameState = endOfGame;
			m_Config = endOfGameConfig;
		}

		public override CardGameState GetNextState (CardGameManager manager)
		{
			if (!IsEnding(manager))
			{
				return NewRound (manager);
			}

			return EndGame (manager);
		}

		public CardGameState EndGame (CardGameManager manager)
		{
			return m_EndGameState;
		}

		public CardGameState NewRound (CardGameManager manager)
		{
			return m_NewRound;
		}

		public bool IsEnding (CardGameManager manager)
		{
			bool endingTheGame = false;

			if (m_Config.winCondition == EndOfGameConfig.WinCondition.Score)
			{
				int highestScore = GetHighestScore (manager);
				endingTheGame = m_Config.isSatisfy (highestScore);
			}
			else if (m_Config.winCondition == EndOfGameConfig.WinCondition.Round)
			{
				endingTheGame = m_Config.isSatisfy (manager.RoundNumber);
			}

			return endingTheGame;
		}

		private int GetHighestScore (CardGameManager manager)
		{
			// Starting at 0 means negative totals report 0. Each player's team is looked up, so a
			// team with several players is checked more than once, which does not change the
			// maximum.
			int highestScore = 0;
			for (int i = 0; i < manager.Players.Count; i++)
			{
				TrickPlayer player = manager.Players [i];
				int playerScore = manager.RoundScore.GetTotalScore (player.Team);
				if (highestScore < playerScore)
				{
					highestScore = playerScore;
				}
			}

			return highestScore;
		}
	}
}
