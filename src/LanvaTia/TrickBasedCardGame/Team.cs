/*
 * Groups trick players into one scoring side and holds its running score and bag count. Score
 * changes go through AddScore, SetScore or ResetScore, each notifying OnScorechanged with the new
 * total and a ScoreType. PrepareToSave and Loaded carry the state through TeamSaveData, storing
 * members by player index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.TrickBasedCardGame
{
	public class Team
	{
		public enum PartnerShipType
		{
			FREE_FOR_ALL,
			FREE_FOR_ALL_WITH_SECRET_PARTNERS,
			FIXED_ACROSS,
			HOLDING_SPECIFIC_CARDS,
			WINNING_BID_VERSUS_ALL,
			WINNING_BID_PICKS_PARTNER
		}
	    public enum TeamType
	    {
	        NONE,
	        MAKER,
	        DEFENDER,
	        ALONE_MAKER
	    }

	    public TeamType teamType;

	    public enum ScoreType
		{
			TRICK_WON,
			TRICK_LOSE,
			SHOOT_THE_MOON,
			RESET
		}

		public delegate void ScoreChangedDelegate(int score, ScoreType type);
		public ScoreChangedDelegate OnScorechanged;

		int m_Score;
		int m_Bags;

		List<TrickPlayer> 	m_Players = new List<TrickPlayer>(4);

		public Team()
		{
		}

		/// <summary>
		/// Also drops every score listener, so they must be attached again after a renew.
		/// </summary>
		public void Renew()
		{
			teamType = TeamType.NONE;
			m_Players.Clear();
			m_Score = 0;
			m_Bags = 0;
			OnScorechanged = null;
		}

		public void PrepareToSave(TeamSaveData teamSaveData)
		{
			teamSaveData.playerIndicesSaveData.Clear();
			for (int i = 0; i < m_Players.Count; i++)
			{
				teamSaveData.playerIndicesSaveData.Add(m_Players[i].GetIndex());
			}
			teamSaveData.teamType = teamType;
			teamSaveData.score = m_Score;
			teamSaveData.bags = m_Bags;
		}

		/// <summary>
		/// Setting Team on each player adds it to this team's list through the player's setter; the
		/// score is then applied with RESET so listeners refresh, while bags are restored silently.
		/// </summary>
		public void Loaded(CardGameManager manager, TeamSaveData teamSaveData)
		{
			for (int i = 0; i < teamSaveData.playerIndicesSaveData.Count; i++)
			{
				manager.GetPlayerAtIndex(teamSaveData.playerIndicesSaveData[i]).Team = this;
			}
			teamType = teamSaveData.teamType;
			m_Bags = teamSaveData.bags;
			SetScore(teamSaveData.score, ScoreType.RESET);
		}

		public void AddMember(TrickPlayer player)
		{
			m_Players.Add(player);
		}

		/// <summary>
		/// Returns the first member other than the given player, or null when there is none.
		/// </summary>
		public TrickPlayer GetPartnerForPlayer(TrickPlayer player)
		{
			for (int i = 0; i < m_Players.Count; i++)
			{
				if (m_Players[i] == player)
				{
					continue;
				}
				return m_Players[i];
			}
			return null;
		}

		public List<TrickPlayer> GetPlayers()
		{
			return m_Players;
		}


		/// <summary>
		/// Listeners receive the new total, not the amount added.
		/// </summary>
		public void AddScore(int score, ScoreType type = ScoreType.TRICK_WON)
		{
			m_Score += score;
			if (OnScorechanged != null)
			{
				OnScorechanged(m_Score, type);
			}
		}

		public void SetScore(int score, ScoreType type = ScoreType.TRICK_WON)
		{
			m_Score = score;
			if (OnScorechanged != null)
			{
				OnScorechanged(m_Score, type);
			}
		}

		public void ResetScore()
		{
			m_Score = 0;
			if (OnScorechanged != null)
			{
				OnScorechanged(m_Score, ScoreType.RESET);
			}
		}

		public int GetScore()
		{
			return m_Score;
		}

		public int Bags
		{
			get { return m_Bags; }
			set { m_Bags = value; }
		}
	}
}
