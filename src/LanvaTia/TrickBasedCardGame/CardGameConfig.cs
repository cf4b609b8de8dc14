/*
 * Serializable settings objects that together describe one game type: deck, card values and trump,
 * passing, play order and leading, bidding, scoring and the end-of-game test. GameTypeConfig
 * bundles one of each. CardGameManager reads it when it builds its handlers and the order of its
 * game states. For example, it picks the bidder and score handler from the bidding settings and
 * adds either a passing step or a top-card swap after bidding.
 */
using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;

namespace LanvaTia.TrickBasedCardGame
{
    
    [Serializable]
    public class CardEvaluatorConfig
    {
        /// <summary>
        /// Maps an int rank key to an int value.
        /// </summary>
        public Dictionary<int,int> rankValues = new Dictionary<int, int>();
        /// <summary>
        /// Nested map from an outer string key to a map of string keys and int value changes.
        /// </summary>
        public Dictionary<string,Dictionary<string,int>> trumpBasedValueChanges = new Dictionary<string, Dictionary<string, int>>();
        public bool allowTrump;
        public string defaultTrumpSuit;
    }
    [Serializable]
    public class CardPassingConfig
    {
        /// <summary>
        /// When true, the post-bidding state of CardGameManager runs a passing step, and
        /// orderedUpDealerSwapsTopCard is then not consulted.
        /// </summary>
        public bool passingEnabled;
        public int numberOfCardsPassed;
        
        public enum CardPassingStyle
        {
            CYCLE,
            LEFT,
            RIGHT,
            ACROSS,
            KEEP,
            SHUFFLE,
            ONLY_WINNING_BIDDERS,
        }
        public CardPassingStyle cardPassingStyle;
    }
    [Serializable]
    public class CardPlayingConfig
    {
        public enum LeadingPlayerChosen
        {
            HOLDING_SPECIFIC_CARD,
            ORDER_OF_PLAY,
            WINNING_BIDDER,
            SPECIFIC_TABLE_POSITION,
        }
        public LeadingPlayerChosen leadingPlayerChosen;
        public string suitThatMustBeBroken;
        public bool playersMustFollowSuit;
        public bool winnerOfTrickLeads;
        public string leadingPlayerHoldsCard;
        /// <summary>
        /// Returned unchanged by CardGameManager.IsDirectionOfPlayClockwise.
        /// </summary>
        public bool playIsClockwise;

        public int numberOfCardsInHand;
        public Dictionary<int,List<string>> trickRestrictedCards = new Dictionary<int, List<string>>();
        public Dictionary<int, string> specificLeadingCards = new Dictionary<int, string>();
        
        /// <summary>
        /// Keyed by card name. A card with no entry gets CardPlayingAnimType.None from
        /// CardGameManager.GetCardPlayingAnimType.
        /// </summary>
        public Dictionary<string,CardPlayingAnimType> cardPlayingAnim = new Dictionary<string, CardPlayingAnimType>();
    }
    
    [Serializable]
    public class BiddingConfig
    {
        /// <summary>
        /// When false, CardGameManager sets no bidder, goes straight from round start to
        /// post-bidding, and scores with a TrickCardScoreHandler.
        /// </summary>
        public bool biddingEnabled;
        public enum BiddingStyle
        {
            FREE_BID,
            PREDETERMINED_BY_RANK,
            PREDETERMINED_BY_SUIT,
            ORDER_UP
        }
        public BiddingStyle biddingStyle;
        
        public bool nilBidAllowed;
        public bool blindNilBidAllowed;

        public bool forceAloneBidWhenOrderingUpPartner;
        /// <summary>
        /// Read by CardGameManager only when passing is disabled. In that case it adds a top-card
        /// swap before the starting player is chosen.
        /// </summary>
        public bool orderedUpDealerSwapsTopCard;
    }
    [Serializable]
    public class EndOfGameConfig
    {
        public enum WinCondition
        {
            Score,
            Round,
        }
        public enum CompareCondition
        {
            GreaterOrEqual,
            LessOrEqual,
        }
        public WinCondition winCondition;
        public CompareCondition compareCondition;
        public int value;
        /// <summary>
        /// Tests compareValue against value. For example, GreaterOrEqual with value 100 gives true
        /// for 120 and false for 99. Any other compareCondition gives false.
        /// </summary>
        public bool isSatisfy(int compareValue)
        {
            switch(compareCondition)
            {
                case CompareCondition.GreaterOrEqual:
                    return compareValue >= value;
                case CompareCondition.LessOrEqual:
                    return compareValue <=value;
            }
            return false;
        }
    }
    [Serializable]
    public class GameTypeConfig
    {
        /// <summary>
        /// Used as the key into the card engine's deck definitions when CardGameManager builds the
        /// deck.
        /// </summary>
        public string deck = string.Empty;
        
        public CardEvaluatorConfig cardEvaluator = new CardEvaluatorConfig();
        public CardPassingConfig passingConfig = new CardPassingConfig();
        /// <summary>
        /// Drives the DefaultScoreManager and the extra score handler that CardGameManager adds for
        /// the chosen bidding mode.
        /// </summary>
        public ScoringConfig scoringConfig = new ScoringConfig();
        public CardPlayingConfig cardPlayingConfig = new CardPlayingConfig();
        public BiddingConfig biddingConfig = new BiddingConfig();
        /// <summary>
        /// Passed to the CheckForEndOfGame transition that follows each completed round.
        /// </summary>
        public EndOfGameConfig endOfGameConfig = new EndOfGameConfig();

        /// <summary>
        /// Passed to the SetPartners operation of the setup state.
        /// </summary>
        public Team.PartnerShipType partnerShipType;
    }
    [Serializable]
    public class ScoreObject
    {
        // used to hold the scores for each set. ie player scores, opponents score
        public int scoreForPlayer;
        public int scoreForOpponents;
        public List<string> cards = new List<string>();

    }
    [Serializable]
    public class BagsConfig
    {
        public bool bagsEnabled = false;
        public int bagAmountForPenalty;
        public int scoreChangeForPenalty;
    }
    [Serializable]
    public class ScoringConfig
    {
        public Dictionary<string, int> scoreForCardsInWonTricks = new Dictionary<string, int>();
        /// <summary>
        /// Each entry pairs a list of cards with one score for the player and one for the
        /// opponents.
        /// </summary>
        public List<ScoreObject> scoreForSetsOfCardsInWonTricks = new List<ScoreObject>();
        public bool scoringSetExcludesStandardScoring;


        // for use in scoring per trick player
        public Dictionary<Team.TeamType, Dictionary<int,int>> scoreForNumberOfTricks = new Dictionary<Team.TeamType, Dictionary<int, int>>();

        public Dictionary<int,int> scoresForBid = new Dictionary<int, int>();

        public int scorePerOverbidTrick;
        public BagsConfig bagsConfig = new BagsConfig();
    }
}
