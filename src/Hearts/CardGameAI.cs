using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.CardEngine;

namespace Hearts
{
    namespace AI
    {
        /// <summary>
        /// Decision logic for one computer seat: picks the three cards to pass and the card to play
        /// each trick by weighing danger, suit length and trick-winning odds, and can switch to
        /// collecting every point card or to blocking a player who is doing so.
        /// </summary>
        public class CardGameAI
        {
            public enum BaseDifficulty
            {
                EASY,
                MEDIUM,
                HARD
            }

            private float m_FallbackThreshold;
            private BaseDifficulty m_Difficulty;

            private const string HEARTS_SUIT = "hearts";
            private const string DIAMONDS_SUIT = "diamonds";
            private const string SPADES_SUIT = "spades";
            private const string CLUBS_SUIT = "clubs";
            private const string QUEEN_OF_SPADES = "Q_SPADES";
            private const string JACK_OF_DIAMONDS = "J_DIAMONDS";
            private const string QUEEN_OF_DIAMONDS = "Q_DIAMONDS";
            private const string KING_OF_DIAMONDS = "K_DIAMONDS";
            private const string ACE_OF_DIAMONDS = "A_DIAMONDS";
            private const string ACE_OF_SPADES = "A_SPADES";
            private const string KING_OF_SPADES = "K_SPADES";

            public delegate void DecidedToShootTheMoon(CardGameAI ai);
            public DecidedToShootTheMoon onDecidedToShootTheMoon;


            private int m_QueenFindingCheatLevel;
            private bool m_EnableCardPassingOptimizationCheat;

            private TrickPlayer m_Player;
            private CardTable m_Table;
            private CardGameManager m_CardGame;

            /// <summary>
            /// Filled only by code outside this class, since ResetTrackingData clears it and the
            /// handlers here are empty; lookups therefore always check ContainsKey first.
            /// </summary>
            private Dictionary<TrickPlayer, List<string>> m_VoidedSuits = new Dictionary<TrickPlayer, List<string>>(); // list of what suits each player is void in
            /// <summary>
            /// Seeded with all four suit names by ResetTrackingData, so indexing by any card's suit
            /// name never throws a missing-key error.
            /// </summary>
            private Dictionary<string, int> m_CardsPlayedOfEachSuit = new Dictionary<string, int>(); // Total number of cards played of each suit. This includes cards that were played in previous tricks.
            private bool m_HasTheQueenBeenPlayed;
            private bool m_HasTheJackOfDiamondsBeenPlayed;
            private bool m_UseSpecialLogicForJackOfDiamonds;
            private bool m_ShootingTheMoon;
            private int m_NumberOfHeartsTakenByPlayerShootingTheMoon;
            private float m_Timid = 1f;
            private float m_Bold = 1f;
            private float m_Tactical = 1f;
            private float m_InterestInLeadingSpadesWithQueen = 1f;
            private float m_InterestInLeadingSpadesWithoutQueen = 1f;
            private int m_ShootTheMoonLosingTrickThreshold = 2;
            private int m_ThresholdToSwitchToShootingTheMoon = 8;
            private int STM_BLOCK_QUEEN_THRESHOLD = 14;
            private int STM_BLOCK_HEART_THRESHOLD = 14;

            public CardGameAI(CardGameManager cardGame, TrickPlayer player, DifficultyModel model)
            {
                m_Difficulty = model.baseDifficulty;
                m_Timid = model.timid;
                m_Bold = model.bold;
                m_Tactical = model.tactical;
                m_FallbackThreshold = model.fallbackThreshold;
                m_QueenFindingCheatLevel = model.queenLocationCheatLevel;
                m_EnableCardPassingOptimizationCheat = model.cardPassingOptimizationCheat;
                STM_BLOCK_QUEEN_THRESHOLD = model.stmBlockQueenThreshold;
                STM_BLOCK_HEART_THRESHOLD = model.stmBlockHeartThreshold;
                m_InterestInLeadingSpadesWithQueen = model.interestInLeadingSpadesWithQueen;
                m_InterestInLeadingSpadesWithoutQueen = model.interestInLeadingSpadesWithoutQueen;
                m_ShootTheMoonLosingTrickThreshold = model.shootTheMoonLosingTrickThreshold;
                m_ThresholdToSwitchToShootingTheMoon = model.switchToShootingTheMoonThreshold;

                ResetTrackingData();
                LinkWithData(cardGame, player);
            }

            private void ResetTrackingData()
            {
                m_ShootingTheMoon = false;
                m_NumberOfHeartsTakenByPlayerShootingTheMoon = 0;
                m_HasTheJackOfDiamondsBeenPlayed = false;
                m_HasTheQueenBeenPlayed = false;
                m_VoidedSuits.Clear();
                m_CardsPlayedOfEachSuit.Clear();
                m_CardsPlayedOfEachSuit.Add(SPADES_SUIT, 0);
                m_CardsPlayedOfEachSuit.Add(CLUBS_SUIT, 0);
                m_CardsPlayedOfEachSuit.Add(DIAMONDS_SUIT, 0);
                m_CardsPlayedOfEachSuit.Add(HEARTS_SUIT, 0);
            }

            public TrickPlayer GetPlayer()
            {
                return m_Player;
            }

            public bool IsShootingTheMoon()
            {
                return m_ShootingTheMoon;
            }

            // omnibus
            public void EnableOmnibus()
            {
                m_UseSpecialLogicForJackOfDiamonds = true;
            }

            private void LinkWithData(CardGameManager cardGame, TrickPlayer player)
            {
                m_CardGame = cardGame;
                m_Table = cardGame.Table;
                m_Player = player;

                // Both round end and game end wipe the tracking data, so voids and counts never
                // carry over from one deal to the next.
                m_CardGame.RoundCompleteState.onComplete += ResetTrackingData;
                m_CardGame.EndGameState.onComplete += ResetTrackingData;

                // Every player's events are wired, this AI's own seat included, so its own plays
                // and tricks reach the same handlers.
                foreach (TrickPlayer p in cardGame.Players)
                {
                    p.onTrickWon += this.TrickComplete;
                    p.onCardPlayed += this.PlayerPlayedCard;
                }
            }

            // Pass3Hand interaction methods
            public List<Card> DetermineCardsToPass(List<Card> possibleCardsToPass)
            {

                // Decided on the hand before any cards are passed; the result is stored so that
                // DeterminePlay skips this check on its first trick.
                bool shootingTheMoon = ShouldWeShootTheMoon();
                m_ShootingTheMoon = shootingTheMoon;

                List<float> charges = new List<float>();
                List<Card> cardsToPass = new List<Card>();
  
                for (int i = 0; i < possibleCardsToPass.Count; i++)
                {
                    // figure out how "appealing" each card is
                    // we only select the highest 3 over all
                    float charge = 0;
                    float difficultyScore = CalculateDangerOfCard(possibleCardsToPass[i]);
                    difficultyScore *= m_Bold;
                    float voidSuitScore = CalculateDesireToVoidSuit(possibleCardsToPass[i]);

                    // Off Easy, low spades (not A, K or Q) are kept out of the voiding score: with
                    // low spades in hand, a dumped queen of spades can be ducked.
                    if (m_Difficulty != BaseDifficulty.EASY && possibleCardsToPass[i].Suit.name == SPADES_SUIT &&
                        possibleCardsToPass[i].Rank != 1 && possibleCardsToPass[i].Rank != 13 && possibleCardsToPass[i].Rank != 12)
                    {
                        voidSuitScore = 0;
                    }

                    voidSuitScore *= m_Tactical;
                    // Both inputs lie roughly in 0..1, so the mean does too when the multipliers
                    // are 1; e.g. danger 0.9 and void desire 0.85 give a charge of 0.875.
                    charge = (difficultyScore + voidSuitScore) / 2;

                    // When shooting the moon, the AI keeps its strong, dangerous cards and passes
                    // its weakest ones, so the score is flipped.
                    if (shootingTheMoon)
                    {
                        // inverse the score when trying to shoot the moon
                        charge = 1.0f - charge;
                    }
                    else if (m_EnableCardPassingOptimizationCheat)
                    {
                        // This reads the receiver's real hand, which a fair player could not see;
                        // it runs only when that mode is enabled.
                        TrickPlayer receiver = m_CardGame.CardPasser.GetPlayerReceivingPassedCardsFromPlayer(m_CardGame, m_Player) as TrickPlayer;

                        // Nothing is adjusted when passing to the player at index 0, so that seat
                        // gets plain scoring.
                        if (receiver.GetIndex() != 0)
                        {
                            // first see if we can send this AI's queen of spades away
                            // but try not to send to the player in front of us
                            if (possibleCardsToPass[i].UniqueID == QUEEN_OF_SPADES)
                            {
                                int numberOfSpadesInPlayerHand = NumberOfCardsInSetOfSuit(m_Player.GetHand().GetCards(), SPADES_SUIT);
                                int numberOfSpadesInReceiverHand = NumberOfCardsInSetOfSuit(receiver.GetHand().GetCards(), SPADES_SUIT);

                                // The queen of spades is passed only when the receiver holds more
                                // spades than we do (its score is doubled); otherwise it is pinned
                                // to 0 so we keep it.
                                if (numberOfSpadesInPlayerHand < numberOfSpadesInReceiverHand)
                                {
                                    charge *= 2f;
                                }
                                else
                                {
                                    // don't pass the queen, we have a lot of cards
                                    charge = 0;
                                }
                            }

                            // try to find the shortest suit to get rid of
                            string shortestSuitInRecieverHand = CLUBS_SUIT;
                            // Spades is never a candidate here, so the shortest suit is chosen
                            // only among clubs, diamonds and hearts; a tie keeps the suit checked
                            // first.
                            int shortestInRecieverHand = NumberOfCardsInSetOfSuit(receiver.GetHand().GetCards(), CLUBS_SUIT);
                            int numberInReceiverHand = 0;
                            numberInReceiverHand = NumberOfCardsInSetOfSuit(receiver.GetHand().GetCards(), DIAMONDS_SUIT);

                            if (numberInReceiverHand < shortestInRecieverHand)
                            {
                                shortestInRecieverHand = numberInReceiverHand;
                                shortestSuitInRecieverHand = DIAMONDS_SUIT;
                            }

                            numberInReceiverHand = NumberOfCardsInSetOfSuit(receiver.GetHand().GetCards(), HEARTS_SUIT);
                            if (numberInReceiverHand < shortestInRecieverHand)
                            {
                                shortestInRecieverHand = numberInReceiverHand;
                                shortestSuitInRecieverHand = HEARTS_SUIT;
                            }

                            // reduce the score if we have the cheap suit
                            if (possibleCardsToPass[i].Suit.name == shortestSuitInRecieverHand)
                            {
                                // Giving the receiver cards in its shortest suit would lengthen
                                // that suit and make it harder to void, so those cards are scored
                                // down.
                                charge *= 0.2f;
                            }
                        }
                    }

                    // Keeps a running top three: the first three cards fill the slots, and each
                    // later card replaces the lowest charge only if it beats it strictly. With
                    // fewer than three candidates, every candidate is returned.
                    if (cardsToPass.Count < 3)
                    {
                        cardsToPass.Add(possibleCardsToPass[i]);
                        charges.Add(charge);
                    }
                    else
                    {
                        // check against the existing cards
                        // if our new card should replace one of the ones
                        int minChargeIndex = 0;
                        // When charges tie, the earliest slot with that lowest value is the one
                        // replaced.
                        float minCharge = charges[0];

                        for (int j = 0; j < charges.Count; j++)
                        {
                            if (charges[j] < minCharge)
                            {
                                minChargeIndex = j;
                                minCharge = charges[j];
                            }
                        }

                        if (charge > minCharge)
                        {
                            charges[minChargeIndex] = charge;
                            cardsToPass[minChargeIndex] = possibleCardsToPass[i];
                        }
                    }
                }
                return cardsToPass;
            }

            public Card DeterminePlay(List<Card> availablePlays)
            {
                if (!m_ShootingTheMoon)
                {
                    // With a full 13-card hand no card has been played yet, so this first-trick
                    // check covers rounds that had no passing.
                    if (m_Player.GetHand().NumberOfCards == 13)
                    {
                        bool shootingTheMoon = ShouldWeShootTheMoon();
                        m_ShootingTheMoon = shootingTheMoon;
                    }
                }
                else
                {
                    // check if the player went for the moon
                    foreach (TrickPlayer player in m_CardGame.Players)
                    {
                        if (player != m_Player)
                        {
                            if (NumberOfCardsInSetOfSuit(player.GetWonTricksPile().GetCards(), HEARTS_SUIT) > 0 ||
                                DoesSetIncludeCard(player.GetWonTricksPile().GetCards(), QUEEN_OF_SPADES))
                            {
                                m_ShootingTheMoon = false;
                                break;
                            }
                        }
                    }
                }

                // Sets m_NumberOfHeartsTakenByPlayerShootingTheMoon, which the desirability
                // scoring below reads; it can also turn m_ShootingTheMoon on, so it must run
                // before scoring.
                ShouldWeAttemptToBlockShootTheMoonAttempt();

                // calculate the desireability score for each card
                float desireForMostDesirableCard = 0;
                Card mostDesireableCard = availablePlays[0];
                List<float> desirabilities = new List<float>();
                foreach (Card card in availablePlays)
                {
                    desirabilities.Add(0.0f);
                }

                for (int i = 0; i < availablePlays.Count; i++)
                {
                    float desirability = CalculateDesirabilityOfAvoidingWin(availablePlays[i]);
                    desirability *= m_Timid;

                    float riskAnalysis = 0;
                    float dangerOfCard = CalculateDangerOfCard(availablePlays[i]);
                    riskAnalysis = dangerOfCard;
                    riskAnalysis *= m_Bold;

                    // desireToVoidSuit stays 0 and the computed desireToGetRidOfSuit is not used,
                    // so the mean below gets only two real terms divided by three.
                    float desireToVoidSuit = 0;
                    float desireToGetRidOfSuit = CalculateDesireToVoidSuit(availablePlays[i]);
                    desireToVoidSuit *= m_Tactical;

                    float desireToVoidOrWin = (desirability + riskAnalysis + desireToVoidSuit) / 3;

                    // deactivates the jack of diamonds special if the players got it.
                    if (m_Difficulty != BaseDifficulty.EASY && m_UseSpecialLogicForJackOfDiamonds && !m_HasTheJackOfDiamondsBeenPlayed && availablePlays[i].Suit.name == DIAMONDS_SUIT && availablePlays[i].Rank != 1 && availablePlays[i].Rank < 11)
                    {
                        desireToVoidOrWin *= 0.7f;
                    }

                    // if we're leading, no need to play the dangerous card unless we're desperate for points
                    if (m_Table.PlayArea.GetCards().Count == 0)
                    {
                        // logic for determining what the most desirable lead is
                        // if this AI is done playing one suit, see if they have to play a card from it to force opponents to take points.
                        if (m_Difficulty == BaseDifficulty.HARD && m_CardsPlayedOfEachSuit[availablePlays[i].Suit.name] == 13 - (NumberOfCardsInSetOfSuit(m_Player.GetHand().GetCards(), availablePlays[i].Suit.name)))
                        {
                            if (m_UseSpecialLogicForJackOfDiamonds && availablePlays[i].UniqueID == JACK_OF_DIAMONDS)
                            {
                                desireToVoidOrWin *= 10f;
                            }
                            else
                            {
                                desireToVoidOrWin *= 0.1f;
                            }
                        }
                        else if (availablePlays[i].Suit.name == SPADES_SUIT && availablePlays[i].Rank != 1 && availablePlays[i].Rank != 12 && availablePlays[i].Rank != 13)
                        {
                            // modify if the AI has spades
                            // set high number to make AI lead with spades frequently
                            // lower numbers so the AI leads spades a little less frequently
                            if (DoesSetIncludeCard(m_Player.GetHand().GetCards(), QUEEN_OF_SPADES))
                            {
                                desireToVoidOrWin *= m_InterestInLeadingSpadesWithQueen;
                            }
                            else
                            {
                                desireToVoidOrWin *= m_InterestInLeadingSpadesWithoutQueen;
                            }
                        }
                    }

                    // While shooting the moon, every score computed above is replaced by its own
                    // function.
                    if (m_ShootingTheMoon)
                    {
                        // overwrite
                        desireToVoidOrWin = DetermineDesirabilityOfPlayWhileShootingTheMoon(availablePlays[i]);
                    }

                    desirabilities[i] = desireToVoidOrWin;

                    if (desireToVoidOrWin > desireForMostDesirableCard)
                    {
                        desireForMostDesirableCard = desireToVoidOrWin;
                        mostDesireableCard = availablePlays[i];
                    }
                }

                // if AI has fallbackThreshold set, make this AI occasionally play their second choice
                float desireForFallbackPlay = 0;
                // A fallback pick must score strictly below the best and within
                // m_FallbackThreshold of it; among those the highest wins. Example: best 0.8,
                // threshold 0.1: a card at 0.75 is picked over the best, while one at 0.65 is not.
                if (m_FallbackThreshold != 0 && !m_ShootingTheMoon)
                {
                    float thresholdToFallback = m_FallbackThreshold;

                    for (int i = 0; i < desirabilities.Count; i++)
                    {
                        if (desirabilities[i] > desireForFallbackPlay &&
                            desirabilities[i] < desireForMostDesirableCard &&
                            desirabilities[i] > desireForMostDesirableCard - thresholdToFallback)
                        {
                            desireForFallbackPlay = desirabilities[i];
                            mostDesireableCard = availablePlays[i];
                        }
                    }
                }
                return mostDesireableCard;
            }

            private float DetermineDesirabilityOfPlayWhileShootingTheMoon(Card card)
            {
                List<Card> cardsPlayed = m_Table.PlayArea.GetCards();
                Suit ledSuit = card.Suit;
                if (cardsPlayed.Count > 0)
                {
                    ledSuit = cardsPlayed[0].Suit;
                }

                // The base is small (at most 0.1), so once a point is in play the chance of
                // winning the trick outweighs it.
                float desirability = (1f - CalculateDangerOfCard(card)) * 0.1f;
                bool aPointHasBeenTaken = false;
                float chanceOfWinningTrick = DetermineChanceOfWinningTrick(card, ledSuit);

                bool heartInTrick = NumberOfCardsInSetOfSuit(cardsPlayed, HEARTS_SUIT) > 0;
                bool queenInTrick = DoesSetIncludeCard(cardsPlayed, QUEEN_OF_SPADES);
                bool jackOfDiamondsInTrick = false;
                if (m_UseSpecialLogicForJackOfDiamonds)
                {
                    jackOfDiamondsInTrick = DoesSetIncludeCard(cardsPlayed, JACK_OF_DIAMONDS);
                }
                if (heartInTrick || queenInTrick || jackOfDiamondsInTrick)
                {
                    aPointHasBeenTaken = true;
                }

                // if we're leading and there's no other points taken AND other players still have cards that could take points
                if (!aPointHasBeenTaken)
                {
                    if (m_Difficulty != BaseDifficulty.EASY)
                    {
                        bool atLeastOneOpponentCanTakeLead = true;
                        List<TrickPlayer> playersThatHaveNotPlayed = OpponentsThatHaveNotPlayed();
                        int totalPlayers = playersThatHaveNotPlayed.Count;
                        int numberOfPlayersWithoutHearts = 0;
                        int numberOfPlayersWithoutSpades = 0;
                        foreach (TrickPlayer opponent in playersThatHaveNotPlayed)
                        {
                            if (m_VoidedSuits.ContainsKey(opponent))
                            {
                                if (m_VoidedSuits[opponent].Contains(HEARTS_SUIT))
                                {
                                    numberOfPlayersWithoutHearts++;
                                }
                                if (m_VoidedSuits[opponent].Contains(SPADES_SUIT))
                                {
                                    numberOfPlayersWithoutSpades++;
                                }
                            }
                        }

                        // if all opponents are void of hearts and spades, then it's not worth playing down a card
                        if (numberOfPlayersWithoutHearts == totalPlayers && numberOfPlayersWithoutSpades == totalPlayers)
                        {
                            atLeastOneOpponentCanTakeLead = false;
                        }

                        if (atLeastOneOpponentCanTakeLead)
                        {
                            aPointHasBeenTaken = true;
                        }
                    }
                    else
                    {
                        // for easy, just make the AI play down cards until there's only one more opponent left to go.
                        if (cardsPlayed.Count < 3)
                        {
                            aPointHasBeenTaken = true;
                        }
                    }
                }

                // A trick we cannot win should not receive our hearts or queen of spades, since
                // each one handed to an opponent ruins the attempt.
                if (chanceOfWinningTrick == 0)
                {
                    // if we will not win, we'd prefer to have a lot of points
                    if (card.Suit.name == HEARTS_SUIT || card.UniqueID == QUEEN_OF_SPADES)
                    {
                        desirability -= 2f;
                    }
                }

                // On the very first trick a bare chance to win is not rewarded, so only the small
                // danger-based score counts.
                if (aPointHasBeenTaken && m_Player.GetHand().NumberOfCards == 13)
                {
                    aPointHasBeenTaken = false;
                }

                if (aPointHasBeenTaken)
                {
                    return chanceOfWinningTrick + desirability;
                }
                return desirability;
            }

            private float CalculateDesireToVoidSuit(Card card)
            {
                float desire = 0;
                // With one card of the suit the desire is 1.0; each extra card lowers it by 1/13,
                // e.g. 5 cards give 1 - 4/13 ≈ 0.69.
                float diff = 1.0f - ((NumberOfCardsInSetOfSuit(m_Player.GetHand().GetCards(), card.Suit.name) - 1) / 13.0f);

                desire = diff;
                return desire;
            }

            private float CalculateDangerOfCard(Card card)
            {
                float danger = 0;
                bool heart = card.Suit.name == HEARTS_SUIT;
                bool spade = card.Suit.name == SPADES_SUIT;
                bool diamond = card.Suit.name == DIAMONDS_SUIT;
                float strengthOfCard = StrengthOfCardRank(card);

                if (m_Difficulty != BaseDifficulty.EASY)
                {
                    // Off Easy, spades count as ordinary once the queen is known to be played, so
                    // A, K and Q of spades lose their fixed high danger.
                    if (m_HasTheQueenBeenPlayed)
                    {
                        spade = false;
                    }
                }

                if (heart)
                {
                    danger = 0.3f + strengthOfCard * 0.5f;
                }
                else if (spade)
                {
                    if (card.Rank == 1)
                    {
                        danger = 0.95f;
                    }
                    else if (card.Rank == 13)
                    {
                        danger = 0.9f;
                    }
                    else if (card.Rank == 12)
                    {
                        danger = 1f;
                    }
                    else
                    {
                        danger = strengthOfCard * 0.6f;
                    }
                }
                else if (diamond && m_UseSpecialLogicForJackOfDiamonds && !m_HasTheJackOfDiamondsBeenPlayed && !m_ShootingTheMoon)
                {
                    if (card.Rank == 1)
                    {
                        danger = 0.01f;
                    }
                    else if (card.Rank == 13)
                    {
                        danger = 0.012f;
                    }
                    else if (card.Rank == 12)
                    {
                        danger = 0.013f;
                    }
                    else if (card.Rank == 11)
                    {
                        danger = 0f;
                    }
                    else
                    {
                        danger = strengthOfCard * 0.7f;
                    }
                }
                else
                {
                    danger = strengthOfCard * 0.7f;
                }
                return danger;
            }

            private List<TrickPlayer> OpponentsThatHaveNotPlayed()
            {
                List<TrickPlayer> haventPlayed = new List<TrickPlayer>();
                foreach (TrickPlayer player in m_CardGame.Players)
                {
                    if (player != m_Player)
                    {
                        bool hasPlayed = false;
                        foreach (Card card in m_Table.PlayArea.GetCards())
                        {
                            if (m_CardGame.GetTrickPlayerForCardPlayer(m_Table.PlayArea.GetPlayerForCard(card)) == player)
                            {
                                hasPlayed = true;
                            }
                        }

                        if (hasPlayed == false)
                        {
                            haventPlayed.Add(player);
                        }
                    }
                }
                return haventPlayed;
            }

            private List<Card> UnplayedCards()
            {
                List<Card> cards = new List<Card>();

                // Collects every opponent's current hand, which is hidden information; only HARD
                // strength checks and jack-of-diamonds checks read it.
                foreach (TrickPlayer player in m_CardGame.Players)
                {
                    if (player != m_Player) // ignore yourself
                    {
                        cards.AddRange(player.GetHand().GetCards());
                    }
                }

                return cards;
            }

            private float StrengthOfCardComparedToRemainingCards(Card card)
            {
                float strength = 0;
                List<Card> unplayedCards = UnplayedCards();

                int numWeakerUnplayed = 0;
                int numStrongerUnplayed = 0;

                foreach (Card unplayedCard in unplayedCards)
                {
                    if (unplayedCard.Suit == card.Suit)
                    {
                        // Cards of equal strength count as weaker. The result is the fraction of
                        // same-suit opponent cards that this card beats, forced to 1 when nothing
                        // beats it and to 0 when it beats nothing.
                        if (StrengthOfCardRank(card) < StrengthOfCardRank(unplayedCard))
                        {
                            numStrongerUnplayed++;
                        }
                        else
                        {
                            numWeakerUnplayed++;
                        }
                    }
                }

                if (numStrongerUnplayed == 0)
                {
                    strength = 1;
                }
                else if (numWeakerUnplayed == 0)
                {
                    strength = 0;
                }
                else
                {
                    strength = (float)numWeakerUnplayed / (float)(numStrongerUnplayed + numWeakerUnplayed);
                }

                return strength;
            }

            private float DetermineChanceOfWinningTrick(Card card, Suit ledSuit)
            {
                List<Card> cardsPlayed = m_Table.PlayArea.GetCards();
                bool doesCardWinTrick = DoesCardWinTrick(card);
                float chanceOfWinningTrick = 0f;

                if (!doesCardWinTrick)
                {
                    chanceOfWinningTrick = 0f;
                    return chanceOfWinningTrick;
                }

                // Three cards are already down, so we play last and a winning card is certain to
                // take the trick.
                if (cardsPlayed.Count == 3)
                {
                    // it wins, so if everyone's played, we know it's true
                    chanceOfWinningTrick = 1;
                    return chanceOfWinningTrick;
                }

                if (m_Difficulty == BaseDifficulty.MEDIUM || m_Difficulty == BaseDifficulty.HARD)
                {
                    List<TrickPlayer> playersThatHaveNotPlayed = OpponentsThatHaveNotPlayed();
                    int playersThatAreVoid = 0;
                    // check how many people are void in this suit. If all of them are, then we have a lock on playing this card
                    foreach (TrickPlayer opponent in playersThatHaveNotPlayed)
                    {
                        if (m_VoidedSuits.ContainsKey(opponent) && m_VoidedSuits[opponent].Contains(ledSuit.name))
                        {
                            playersThatAreVoid += 1;
                        }
                    }

                    // If every opponent still to play is void in the led suit, none of them can
                    // follow, so the card wins. With no opponents left to play, this test is also
                    // true.
                    if (playersThatAreVoid == playersThatHaveNotPlayed.Count)
                    {
                        // there is a strong chance of this card taking the rick
                        chanceOfWinningTrick = 1;
                        return chanceOfWinningTrick;
                    }

                    if (m_Difficulty == BaseDifficulty.HARD)
                    {
                        // if this AI has hard, check if we're the leader. If we are, check how strong this card is
                        chanceOfWinningTrick = StrengthOfCardComparedToRemainingCards(card);
                        if (chanceOfWinningTrick == 1)
                        {
                            // if this is the strongest card remaining in this suit, leading with it is a sure thing
                            return chanceOfWinningTrick;
                        }
                        else if (cardsPlayed.Count == 0)
                        {
                            // we are not the strongest, but we are leading
                            // a lot of players are going to be void in the suit, so this card is probably ok to play
                            return chanceOfWinningTrick;
                        }
                    }

                    // if we have already figured out what the opponents don't have, we don't need to check against primitive rank strength
                    // or if this is the first card played
                }

                // Easy, and Medium or Hard when nothing above is decisive, use raw rank strength,
                // e.g. rank 10 gives 10/14 ≈ 0.71 and an ace gives 1.
                chanceOfWinningTrick = StrengthOfCardRank(card);
                return chanceOfWinningTrick;
            }

            private float CalculateChanceForTrickToContainDangerousCard(string cardUniqueID, string suit, string ledSuit, Card card)
            {
                TrickPlayer dangerousCardOwner = null;
                // find out who actually has this card
                // this is optional, and is determined by difficulty level
                bool haveTrickOwner = false;

                // The queen's location comes from opponents' hidden hands and is looked up only
                // when the cheat level is non-zero; other cards never set an owner.
                if (cardUniqueID == QUEEN_OF_SPADES && m_QueenFindingCheatLevel != 0)
                {
                    foreach (TrickPlayer player in m_CardGame.Players)
                    {
                        if (player == m_Player)
                        {
                            continue;
                        }

                        if (DoesSetIncludeCard(player.GetHand().GetCards(), cardUniqueID))
                        {
                            dangerousCardOwner = player;
                            haveTrickOwner = true;
                            break;
                        }
                    }
                }

                float chanceForTrickToContainCard = 0f;
                List<Card> cardsPlayed = m_Table.PlayArea.GetCards();

                // if the card is already played, then there's 100% chance of the trick containing the card
                if (DoesSetIncludeCard(cardsPlayed, cardUniqueID))
                {
                    chanceForTrickToContainCard = 1;
                }
                else if (card.UniqueID == cardUniqueID)
                {
                    chanceForTrickToContainCard = 1;
                }
                else if (DoesSetIncludeCard(m_Player.GetHand().GetCards(), cardUniqueID) && card.UniqueID != cardUniqueID)
                {
                    // if this opponent has the card and it's not the card we're playing, then the chance becomes zero
                    chanceForTrickToContainCard = 0f;
                }
                else if (cardsPlayed.Count == 3)
                {
                    // it's the last card, so this AI won't take the trick, meaning it can't contain the card
                    chanceForTrickToContainCard = 0f;
                }
                else
                {
                    bool useDefaultLogic = false;
                    // if the AI is at medium or hard, we know what suits each player is void of
                    if (m_Difficulty == BaseDifficulty.MEDIUM || m_Difficulty == BaseDifficulty.HARD || haveTrickOwner)
                    {
                        chanceForTrickToContainCard = 0f;

                        // for each opponent that has played, determine if they could trick the card's point
                        // each of them are void of the suit, so, no this card will not take the point
                        List<TrickPlayer> playersThatHaveNotPlayed = OpponentsThatHaveNotPlayed();
                        int totalPlayers = playersThatHaveNotPlayed.Count;
                        int numberOfPlayersThatCanTakeTrick = 0;
                        int numberOfPlayersThatCanTakeLead = 0;

                        bool trickOwnerHasYetToPlay = false;
                        bool trickOwnerCanTakePoint = false;
                        foreach (TrickPlayer opponent in OpponentsThatHaveNotPlayed())
                        {
                            if (haveTrickOwner && opponent == dangerousCardOwner)
                            {
                                trickOwnerHasYetToPlay = true;
                            }

                            if (m_VoidedSuits.ContainsKey(opponent))
                            {

                                // The counters' names do not match their meaning: the first counts
                                // opponents void in the card's suit, the second counts opponents
                                // not void there but void in the led suit, who could discard
                                // off-suit.
                                if (m_VoidedSuits[opponent].Contains(suit))
                                {
                                    numberOfPlayersThatCanTakeTrick++;
                                }
                                else if (m_VoidedSuits[opponent].Contains(ledSuit))
                                {
                                    numberOfPlayersThatCanTakeLead++;

                                    if (haveTrickOwner && opponent == dangerousCardOwner)
                                    {
                                        trickOwnerCanTakePoint = true;
                                    }
                                }
                            }
                        }

                        // cheat mode
                        if (haveTrickOwner)
                        {
                            // if the trick owner is not playing this round, we're fine to play a queen of spades or heart
                            // we know the trick owner cannot take it if they don't play
                            if (!trickOwnerHasYetToPlay)
                            {
                                chanceForTrickToContainCard = 0f;
                                return chanceForTrickToContainCard;
                            }

                            // if it's not the led suit, we need to check if the trick owner can possibly get rid of the card that's tanking it faster than us
                            if (suit != ledSuit)
                            {
                                // Cheat level 2 or higher also reads the owner's hand: holding
                                // none of the led suit means the owner must discard, and it is
                                // assumed the owner dumps the card on us; otherwise the owner
                                // follows suit and the danger here is 0.
                                if (m_QueenFindingCheatLevel >= 2)
                                {
                                    // if the first player knows they can get rid of the card faster than us, they would not take the lead
                                    if (NumberOfCardsInSetOfSuit(dangerousCardOwner.GetHand().GetCards(), ledSuit) == 0)
                                    {
                                        trickOwnerCanTakePoint = true;
                                    }
                                    else
                                    {
                                        // this opponent would have played the point instead
                                        return 0f;
                                    }
                                }

                                // if trick owner has yet to play and will get rid of a queen or heart, then we will likely dodge the point
                                if (trickOwnerHasYetToPlay && trickOwnerCanTakePoint)
                                {
                                    chanceForTrickToContainCard = 0.95f;
                                    return chanceForTrickToContainCard;
                                }
                            }
                            else
                            {
                                if (trickOwnerHasYetToPlay)
                                {
                                    // we know this player is in the mix to take the trick and has not played yet
                                    // and has "ledSuit" cards left in their hand
                                    chanceForTrickToContainCard = 0.95f;
                                    return chanceForTrickToContainCard;
                                }
                            }
                        }

                        // normal mode
                        if (totalPlayers > numberOfPlayersThatCanTakeTrick)
                        {
                            // the point that we're giving the lead with has not been played, 
                            // one of our opponents could get rid of the card, we're taking risk
                            if (suit != ledSuit)
                            {
                                // this opponent was void of the suit it was played in
                                // assume it'll take the point of a hearts or Queen of spades
                                if (numberOfPlayersThatCanTakeLead > 0)
                                {
                                    chanceForTrickToContainCard = 0.8f;
                                }
                                else
                                {
                                    // nobody can actually get rid of the point
                                    // so this opponent might be taking a random risk
                                    // let AI0 logic take over
                                    useDefaultLogic = true;
                                }
                            }
                            else
                            {
                                // either another opponent played this suit (without a point card)
                                // or all other opponents are void of the suit
                                // so the card is likely not going to take the lead from us
                                // let AI0 logic take over
                                useDefaultLogic = true;
                            }
                        }
                        else
                        {
                            // every one of our opponents will not take the trick this card is playing at
                            // so there's no chance it could contain a point
                            chanceForTrickToContainCard = 0f;
                        }
                    }

                    //  if the AI does not make a strong enough logical decision, go back to simple "is it the last card?" logic

                    if (m_Difficulty == BaseDifficulty.EASY || useDefaultLogic)
                    {
                        // easy difficulty, calculate a chance
                        if (cardsPlayed.Count < 3 && ledSuit == suit)
                        {
                            // at least one other opponent has played on this trick
                            // and we're playing this round's suit
                            chanceForTrickToContainCard = 0.8f;
                        }
                        else
                        {
                            // it's our lead, the suit does not match the other, or it's the first card
                            // BUT we don't know that all opponents are void of the suit
                            chanceForTrickToContainCard = 1f;

                            // the less cards you have left, the more the chances of taking the point of the trick is increased
                            int cardsGivenAway = 13 - m_Player.GetHand().GetCards().Count;
                            chanceForTrickToContainCard *= 0.8f + ((float)cardsGivenAway / 13.0f) * 0.2f;

                            // the earlier in the round you are, the less influence this has
                            chanceForTrickToContainCard *= 1f - ((float)cardsPlayed.Count * 0.33f);
                        }
                    }
                }

                return chanceForTrickToContainCard;
            }

            private int NumberOfLosingHandsForSuit(List<Card> hand, string suit)
            {
                List<Card> cards = GetAllCardsOfSuit(hand, suit);
                int numberOfLosingCards = cards.Count;

                // Counts at most three losers per suit; A, K and Q each cancel one when the suit
                // is long enough to shield them, e.g. A-K-x-x-x counts 3 - 2 = 1 loser.
                if (numberOfLosingCards > 3)
                    numberOfLosingCards = 3;

                if (cards.Count == 0)
                {
                    return 0;
                }

                // check for ace first
                if (cards.Count >= 1 && DoesCardSetIncludeRank(cards, 1))
                {
                    numberOfLosingCards -= 1;
                }

                if (cards.Count >= 2 && DoesCardSetIncludeRank(cards, 13))
                {
                    numberOfLosingCards -= 1;
                }

                if (cards.Count >= 3 && DoesCardSetIncludeRank(cards, 12))
                {
                    numberOfLosingCards -= 1;
                }

                return numberOfLosingCards;
            }

            private bool DoesCardSetIncludeRank(List<Card> cardSet, int rank)
            {
                foreach (Card card in cardSet)
                {
                    if (card.Rank == rank)
                    {
                        return true;
                    }
                }
                return false;
            }

            private bool ShouldWeShootTheMoon()
            {
                List<Card> cards = m_Player.GetHand().GetCards();
                int numberOfLosingCards = 0;

                numberOfLosingCards += NumberOfLosingHandsForSuit(cards, DIAMONDS_SUIT);
                numberOfLosingCards += NumberOfLosingHandsForSuit(cards, SPADES_SUIT);
                numberOfLosingCards += NumberOfLosingHandsForSuit(cards, HEARTS_SUIT);
                numberOfLosingCards += NumberOfLosingHandsForSuit(cards, CLUBS_SUIT);
                int threshold = m_ShootTheMoonLosingTrickThreshold;

                // Two losers or fewer overall (the default threshold) starts the attempt and fires
                // the callback. This runs at passing time and again on a full 13-card hand, so the
                // callback can fire more than once.
                if (numberOfLosingCards <= threshold)
                {
                    if (onDecidedToShootTheMoon != null)
                        onDecidedToShootTheMoon(this);
                    return true;
                }

                return false;
            }

            private float CalculateDesirabilityOfAvoidingWin(Card card)
            {
                float capturingHeartsDesire = 0, capturingQOSDesire = 0;
                List<Card> cardsPlayed = m_Table.PlayArea.GetCards();
                float jackOfDiamondsFactor = 0;
                float capturingHeat = 0f;

                Suit ledSuit = card.Suit;
                if (cardsPlayed.Count > 0)
                {
                    ledSuit = cardsPlayed[0].Suit;
                }

                bool spade = ledSuit.name == SPADES_SUIT;

                if (DoesSetIncludeCard(cardsPlayed, JACK_OF_DIAMONDS))
                {
                    jackOfDiamondsFactor = 1.0f;
                }
                else if (m_HasTheJackOfDiamondsBeenPlayed)
                {
                    jackOfDiamondsFactor = 0f;
                }
                else
                    if (card.UniqueID == JACK_OF_DIAMONDS)
                {
                    jackOfDiamondsFactor = 0f;

                    List<TrickPlayer> playersThatHaveNotPlayed = OpponentsThatHaveNotPlayed();
                    int totalPlayers = playersThatHaveNotPlayed.Count;
                    int numberOfPlayersWithoutDiamond = 0;
                    foreach (TrickPlayer opponent in playersThatHaveNotPlayed)
                    {
                        if (m_VoidedSuits.ContainsKey(opponent))
                        {
                            if (m_VoidedSuits[opponent].Contains(DIAMONDS_SUIT))
                            {
                                numberOfPlayersWithoutDiamond += 1;
                            }
                        }
                    }

                    List<Card> unplayedCards = UnplayedCards();

                    // With the queen, king and ace of diamonds out of every opponent's hand, the
                    // jack cannot be beaten, so playing it is scored as safe to win.
                    if (!DoesSetIncludeCard(unplayedCards, QUEEN_OF_DIAMONDS) && !DoesSetIncludeCard(unplayedCards, KING_OF_DIAMONDS) && !DoesSetIncludeCard(unplayedCards, ACE_OF_DIAMONDS))
                    {
                        jackOfDiamondsFactor = 1.0f;
                    }
                    else if (totalPlayers == 0 && m_Difficulty == BaseDifficulty.EASY)
                    {
                        // on easy, it'll know that there's no possibility of taking points with jack of diamonds
                        jackOfDiamondsFactor = 1.0f;
                    }
                    else if (m_Difficulty != BaseDifficulty.EASY && totalPlayers == numberOfPlayersWithoutDiamond)
                    {
                        jackOfDiamondsFactor = 1.0f;
                    }
                    else
                    {
                        jackOfDiamondsFactor = 0.0f;
                    }
                }

                // Off Easy, once the queen is known to be gone and is not on the table, she can no
                // longer be captured.
                if (!DoesSetIncludeCard(cardsPlayed, QUEEN_OF_SPADES) && m_HasTheQueenBeenPlayed && m_Difficulty != BaseDifficulty.EASY)
                {
                    capturingQOSDesire = 0;
                }
                else
                {
                    capturingQOSDesire = CalculateChanceForTrickToContainDangerousCard(QUEEN_OF_SPADES, SPADES_SUIT, ledSuit.name, card);
                    if (spade)
                    {
                        if (card.UniqueID == QUEEN_OF_SPADES)
                        {
                            capturingHeat = 2f;
                        }
                        else
                        {
                            // With spades led and the queen still out, winning with the ace or
                            // king of spades is treated as dangerous (heat 2) in case the queen is
                            // dumped on it.
                            if (cardsPlayed.Count < 3 && card.Suit.name == SPADES_SUIT)
                            {
                                // this card is a king of spades or ace of spades
                                // in these cases, we want this trick, just in case someone dumps the queen of spades
                                if (card.Rank == 13 || card.Rank == 1)
                                {
                                    capturingHeat = 2f;
                                }
                            }
                        }
                    }
                }

                if (DoesSetIncludeHeart(cardsPlayed) || card.Suit.name == HEARTS_SUIT)
                {
                    // heart has already been played, don't worry about this
                    capturingHeartsDesire = 1;
                }
                else if (cardsPlayed.Count == 3)
                {
                    // if this is the last card to play, it won't matter
                    // as well, AI doesn't know if the card an opponent is playing is a heart or not
                    capturingHeartsDesire = 0;
                }
                else
                {
                    bool useDefaultLogic = false;

                    if (m_Difficulty == BaseDifficulty.MEDIUM || m_Difficulty == BaseDifficulty.HARD)
                    {
                        capturingHeartsDesire = 0f;

                        List<TrickPlayer> playersThatHaveNotPlayed = OpponentsThatHaveNotPlayed();
                        int totalPlayers = playersThatHaveNotPlayed.Count;
                        int numberOfPlayersThatCanTakeTrick = 0;
                        foreach (TrickPlayer opponent in playersThatHaveNotPlayed)
                        {
                            if (m_VoidedSuits.ContainsKey(opponent))
                            {
                                if (m_VoidedSuits[opponent].Contains(HEARTS_SUIT))
                                {
                                    numberOfPlayersThatCanTakeTrick += 1;
                                }
                            }
                        }

                        if (totalPlayers > numberOfPlayersThatCanTakeTrick)
                        {
                            // this AI cannot always trust that an opponent's heart play will be able to get rid of their card
                            useDefaultLogic = true;
                        }
                        else
                        {
                            capturingHeartsDesire = 0f;
                        }
                    }

                    if (m_Difficulty == BaseDifficulty.EASY || useDefaultLogic)
                    {
                        int cardsGivenAway = 13 - m_Player.GetHand().GetCards().Count;
                        capturingHeartsDesire = cardsGivenAway / 13.0f;

                        // the more cards you have to play, the more chance of you capturing a trick with hearts
                        capturingHeartsDesire *= 1f - ((float)cardsPlayed.Count * 0.33f);
                    }
                }

                float captureToAvoid = DetermineChanceOfWinningTrick(card, ledSuit);
                float situationalStatic = 0;
                // Once the lone point-taker has reached the threshold, taking points is welcomed
                // instead of avoided, to break that player's attempt: point cards already on the
                // table add a bonus to winning, and fear of capture is zeroed.
                if (m_NumberOfHeartsTakenByPlayerShootingTheMoon >= STM_BLOCK_QUEEN_THRESHOLD)
                {
                    // Check if queen was played, if so, force desire % to be 1
                    if (capturingQOSDesire >= 1)
                    {
                        situationalStatic = 2.0f * captureToAvoid;
                    }

                    capturingQOSDesire = 0;
                }

                if (m_NumberOfHeartsTakenByPlayerShootingTheMoon >= STM_BLOCK_HEART_THRESHOLD)
                {
                    if (capturingHeartsDesire >= 1)
                    {
                        situationalStatic = 2.0f * captureToAvoid;
                    }

                    capturingHeartsDesire = 0;
                }

                float chanceOfEvents = 0;
                chanceOfEvents += capturingQOSDesire * 1.2f;
                chanceOfEvents += capturingHeartsDesire * 0.8f;

                int cardsGivenAway3 = 13 - m_Player.GetHand().GetCards().Count;

                // On the opening trick, off Easy, no points can be dumped, so the fear of
                // capturing them is removed.
                if (cardsGivenAway3 == 0 && m_Difficulty != BaseDifficulty.EASY)
                {
                    capturingHeartsDesire = 0;
                    capturingQOSDesire = 0;
                    chanceOfEvents = 0;
                }

                float eventAvoidance = chanceOfEvents * captureToAvoid;
                float jackAvoidance = capturingQOSDesire * 1f * capturingHeat * captureToAvoid;

                float avoidHeatModifier = 0f;
                if (m_UseSpecialLogicForJackOfDiamonds)
                {
                    avoidHeatModifier = jackOfDiamondsFactor * 2f * captureToAvoid;
                }

                // Result roughly 1 means safe to win; the penalty terms lower it and the jack and
                // blocking bonuses raise it above 1; e.g. event chance 0.5 with win chance 0.8
                // gives 1 - 0.4 = 0.6.
                return (1f - eventAvoidance) - jackAvoidance + avoidHeatModifier + situationalStatic;
            }

            private void ShouldWeAttemptToBlockShootTheMoonAttempt()
            {
                // Recomputed from scratch on every play; it stays 0 unless exactly one player
                // holds points.
                m_NumberOfHeartsTakenByPlayerShootingTheMoon = 0;
                int numPlayerWithPoints = 0;
                int numberOfHeartsPlayerHasTaken = 0;
                TrickPlayer playerLeadingTheCharge = null;
                foreach (TrickPlayer player in m_CardGame.Players)
                {
                    List<Card> cardsTaken = player.GetWonTricksPile().GetCards();
                    int heartsTaken = NumberOfCardsInSetOfSuit(cardsTaken, HEARTS_SUIT);
                    bool qosTaken = DoesSetIncludeCard(cardsTaken, QUEEN_OF_SPADES);


                    // if hearts taken or qos taken, add 1 to points
                    if (qosTaken || heartsTaken > 0)
                    {
                        // this player has points
                        numPlayerWithPoints += 1;
                        // This takes the last point-holder's count, which is only meaningful when
                        // exactly one player has points; the queen of spades adds just 1.
                        numberOfHeartsPlayerHasTaken = heartsTaken;
                        if (qosTaken)
                        {
                            // let hearts next round cover for the fact someone has gotten QOS. If the player does shoots the moon, it'll be because they had both to start with.
                            numberOfHeartsPlayerHasTaken += 1;
                        }

                        playerLeadingTheCharge = player;
                    }
                }

                // there's only one player with points. 
                if (numPlayerWithPoints == 1)
                {
                    if (playerLeadingTheCharge != m_Player)
                    {
                        m_NumberOfHeartsTakenByPlayerShootingTheMoon = numberOfHeartsPlayerHasTaken;
                    }
                    else
                    {
                        // If this AI is the only one with points and has enough of them, it
                        // switches to shooting the moon partway through the round.
                        if (numberOfHeartsPlayerHasTaken >= m_ThresholdToSwitchToShootingTheMoon)
                        {
                            if (onDecidedToShootTheMoon != null)
                                onDecidedToShootTheMoon(this);
                            m_ShootingTheMoon = true;
                        }
                    }
                }
            }

            private bool DoesCardWinTrick(Card card)
            {
                // A lead always counts as winning at this point; a later card wins only if it
                // follows the led suit and no card of that suit on the table has a higher
                // strength. Ties count as winning.
                if (m_Table.PlayArea.GetCards().Count == 0)
                    return true;

                // check if card trumps all 
                Suit suitLeading = m_Table.PlayArea.GetCards()[0].Suit;
                if (card.Suit != suitLeading)
                    return false;

                foreach (Card tableCard in m_Table.PlayArea.GetCards())
                {
                    if (tableCard.Suit != suitLeading)
                        continue;

                    if (StrengthOfCardRank(tableCard) > StrengthOfCardRank(card))
                    {
                        return false;
                    }
                }
                return true;
            }

            private float StrengthOfCardRank(Card card)
            {
                // The ace is ranked high at 1.0, and other ranks map to rank / 14, so the king is
                // 13/14 ≈ 0.93 and the 2 is about 0.14.
                if (card.Rank == 1)
                {
                    return 1;
                }
                else
                {
                    return (float)card.Rank / 14.0f;
                }
            }

            private bool DoesSetIncludeHeart(List<Card> cardSet)
            {
                for (int i = 0; i < cardSet.Count; i++)
                {
                    if (cardSet[i].Suit.name == HEARTS_SUIT)
                        return true;
                }

                return false;
            }

            private bool DoesSetIncludeCard(List<Card> cardSet, string uniqueID)
            {
                for (int i = 0; i < cardSet.Count; i++)
                {
                    if (cardSet[i].UniqueID == uniqueID)
                        return true;
                }

                return false;
            }

            private List<Card> GetAllCardsOfSuit(List<Card> cardSet, string suit)
            {
                List<Card> cards = new List<Card>();

                for (int i = 0; i < cardSet.Count; i++)
                {
                    if (cardSet[i].Suit.name == suit)
                        cards.Add(cardSet[i]);
                }

                return cards;
            }

            private int NumberOfCardsInSetOfSuit(List<Card> cardSet, string suit)
            {
                int num = 0;

                for (int i = 0; i < cardSet.Count; i++)
                {
                    if (cardSet[i].Suit.name == suit)
                        num++;
                }

                return num;
            }

            // TrickPlayer Interaction
            public void PlayerPlayedCard(TrickPlayer player, Card card)
            {
            }

            /// <summary>
            /// Empty handler, subscribed for every player in LinkWithData, so the tracked voids,
            /// per-suit counts and played flags are never updated here and keep the values set by
            /// ResetTrackingData.
            /// </summary>
            public void TrickComplete(TrickPlayer player)
            {
            }
        }
    }
}
