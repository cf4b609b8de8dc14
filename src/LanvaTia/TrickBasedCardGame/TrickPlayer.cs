/*
 * Wraps a CardPlayer as a participant in a trick-taking game: the game asks for input through
 * RequestCard, RequestBid or RequestPassedCards, which store the allowed choices and raise
 * onInputRequired, and the answer comes back through PlayCardFromHand, SetBid or PassCards, which
 * only raise events for the game to act on. It also keeps the cards won this round, the latest
 * trick's cards for scoring, its team link and several reaction events.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class TrickCompleteInformation
    {
        /// <summary>
        /// Stays -1 until a winning player index is set.
        /// </summary>
        public int winningPlayerIndex = -1;
        public List<int> changeScores = new List<int>(4);
    }

	public class TrickPlayer
	{
		public delegate void PlayerInputDelegate(InputType inputType);
		public enum InputType
		{
			PLAY_CARD,
			BID,
			PASS_CARDS
		}

		public delegate void PlayCardDelegate(TrickPlayer player, Card card);
		public delegate void PassCardsDelegate(TrickPlayer player, List<Card> cards);
		public delegate void BidSetDelegate(TrickPlayer player, Bid bid);
		public delegate void TrickWonDelegate(TrickPlayer player);
		public delegate void TrickLoseDelegate(TrickPlayer player);
		public delegate void ShootTheMoonDelegate(TrickPlayer player);
        public delegate void HappyAfterTrickDelegate(TrickPlayer player);
        public delegate void SadAfterTrickDelegate(TrickPlayer player);
		
		public delegate void PlayerAssignTeamDelegate(TrickPlayer player);
		

		public PlayerInputDelegate 			onInputRequired;	// player needs to play a card from their hand
		public PlayCardDelegate				onCardPlayed;		// player played a card from their hand
		public PassCardsDelegate 			onCardsPassed;		// player passed cards from their hand
		public BidSetDelegate				onBidSet;			// player bid
		public TrickWonDelegate				onTrickWon;			// player has won the trick
		public TrickWonDelegate				onTrickLose;
		public ShootTheMoonDelegate			onShootTheMoon;        
		public HappyAfterTrickDelegate		onHappyAfterTrick;
		public SadAfterTrickDelegate        onSadAfterTrick;

		public PlayerAssignTeamDelegate		onPlayerAssignTeam;

		CardEngine.CardPlayer m_Player;

		int 						m_PlayerIndex;

		List<Card> 			m_CurrentlyPlayableCards;
		List<Bid> 					m_ViableBids;
		int 						m_NumberOfCardsToPass;

		Team 					m_Team;

		public IPlayCardDelegate OnCardPlaydDelegate;

		/// <summary>
		/// All cards won in the round; the score handlers read it when totalling card values and
		/// sets.
		/// </summary>
		Pile 						m_WonTricksPile = new Pile();

        /// <summary>
        /// Only the latest trick's cards, which TrickCardScoreHandler values on their own.
        /// </summary>
        private List<Card> m_JustEarnedPile = new List<Card>();

        bool m_Active = true;

        private string m_enemyId;
        public string EnemyID
        {
            set
            {

                m_enemyId = value;
            }
            get
            {
                return m_enemyId;
            }
        }

        private string m_enemyRewardId;
        public string EnemyRewardId
        {
            set
            {

                m_enemyRewardId = value;
            }
            get
            {
                return m_enemyRewardId;
            }
        }

		public TrickPlayer(int playerIndex, CardPlayer cardPlayer)
		{
			m_PlayerIndex = playerIndex;
			m_Player = cardPlayer;
		}

		public bool Active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

		public CardPlayer cardPlayer
		{
			get { return m_Player; }
		}

		public Team Team
		{
			get {return m_Team;}
			// The player joins the member list only if not already in it, so assigning the same
			// team again neither duplicates it nor repeats onPlayerAssignTeam; assigning null only
			// clears the reference.
			set 
			{
				m_Team = value;
				if (m_Team != null && !m_Team.GetPlayers().Contains(this))
				{
					m_Team.AddMember(this);
					if (onPlayerAssignTeam != null)
					{
						onPlayerAssignTeam(this);
					}
				}
			}
		}

		public void RequestPassedCards(int numberToPass)
		{
			m_NumberOfCardsToPass = numberToPass;
			if (onInputRequired != null)
			{
				onInputRequired(InputType.PASS_CARDS);
			}
		}

		/// <summary>
		/// The choices are stored before the event so a handler can read them through
		/// GetPlayableCards; the bid and pass requests follow the same order.
		/// </summary>
		public void RequestCard(List<Card> playableCards)
		{
			m_CurrentlyPlayableCards = playableCards;
			if (onInputRequired != null)
			{
				onInputRequired(InputType.PLAY_CARD);
			}
		}

		public void RequestBid(List<Bid> viableBids)
		{
			m_ViableBids = viableBids;
			if (onInputRequired != null)
			{
				onInputRequired(InputType.BID);
			}
		} 

		public Hand GetHand()
		{
			return m_Player.GetHand();
		}

		public List<Card> GetPlayableCards()
		{
			return m_CurrentlyPlayableCards;
		}

		public List<Bid> GetViableBids()
		{
			return m_ViableBids;
		}

		public int GetNumberOfCardsToPass()
		{
			return m_NumberOfCardsToPass;
		}

		public int GetIndex()
		{
			return m_PlayerIndex;
		}

		public void SetBid(Bid bid)
		{
			if (onBidSet != null)
			{
				onBidSet(this, bid);
			}
		}

		/// <summary>
		/// Raises the event first, then the interface callback; neither removes the card from the
		/// hand here.
		/// </summary>
		public void PlayCardFromHand(Card card)
		{
			if (onCardPlayed != null)
			{
				onCardPlayed(this, card);
			}

            if (OnCardPlaydDelegate != null)
            {
                OnCardPlaydDelegate.PlayCard(this, card);
            }
		}

		public void PassCards(List<Card> cards)
		{
			if (onCardsPassed != null)
			{
				onCardsPassed(this, cards);
			}
		}

		/// <summary>
		/// The event fires after every card is in the pile, so handlers see the updated pile.
		/// </summary>
		public void AddCardsToWonTricksPile(List<Card> cards)
		{
			for (int i = 0; i < cards.Count; i++)
			{
				m_WonTricksPile.AddCard(cards[i], m_Player);
			}
			if (onTrickWon != null)
			{
				onTrickWon(this);
			}
		}

		public void LoseTrick()
		{
			if (onTrickLose != null)
			{
				onTrickLose(this);
			}
		}

        public void HappyAfterTrick()
        {
            if (onHappyAfterTrick != null)
            {
                onHappyAfterTrick(this);
            }
        }
        public void SadAfterTrick()
        {
            if (onSadAfterTrick != null)
            {
                onSadAfterTrick(this);
            }
        }

        /// <summary>
        /// Replaces the previous contents with the given cards, copied into this player's own list.
        /// </summary>
        public void AddEarnedPileCard(List<Card> cards)
        {
            m_JustEarnedPile.Clear();
            m_JustEarnedPile.AddRange(cards);
        }


		public Pile GetWonTricksPile()
		{
			return m_WonTricksPile;
		}
        public List<Card> GetEarnedTrickPile()
        {
            return m_JustEarnedPile;
        }
        public void CleanEarnedTrickPike()
        {
            m_JustEarnedPile.Clear();
        }

		public void TriggerShootTheMoon()
		{
			if (onShootTheMoon != null)
			{
				onShootTheMoon(this);
			}
		}

		/// <summary>
		/// A player shares the team's score; without a team it is 0.
		/// </summary>
		public int GetScore()
		{
			if(Team == null)
			{
				return 0;
			}
			return Team.GetScore();
		}
	}
}
