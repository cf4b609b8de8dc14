/*
 * Three ScoreHandler strategies driven by a ScoringConfig. SpecificCardScoreHandler and
 * TrickCardScoreHandler value single cards and complete card sets in each team player's won
 * tricks, optionally dropping card values when a set is met and giving set bonuses to the other
 * teams; the first rescans the whole won pile, the second values only the trick just taken and
 * checks a set only when that trick holds one of its cards. TricksTakenScoreHandler instead looks
 * up a score by team type and the team's total tricks this round.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    [System.Obsolete]
    public class SpecificCardScoreHandler : ScoreHandler
    {
        ScoringConfig m_Config;

        public SpecificCardScoreHandler(ScoringConfig config)
        {
            m_Config = config;
        }

        /// <summary>
        /// Each team player is scored from scratch over their whole won pile.
        /// </summary>
        public override void CalculateScore(Team team, CardGameManager manager)
        {
            int numberOfTeamPlayers = team.GetPlayers().Count;
            for (int i = 0; i < numberOfTeamPlayers; i++)
            {
                TrickPlayer teamPlayer = team.GetPlayers()[i];
                int playerRoundScore = 0;
                Pile wonTricksPile = teamPlayer.GetWonTricksPile();
                List<Card> wonThisRoundCards = wonTricksPile.GetCards();
                int wonTricksRoundScore = 0;

                int playerSetTotalScore = 0;
                int opponentSetTotalScore = 0;

                bool scoringSetMet = false;

                // Basic scoring
                for (int j = 0; j < wonThisRoundCards.Count; j++)
                {
                    if (m_Config.scoreForCardsInWonTricks.ContainsKey(wonThisRoundCards[j].UniqueID))
                    {
                        wonTricksRoundScore += m_Config.scoreForCardsInWonTricks[wonThisRoundCards[j].UniqueID];
                    }
                }

                // Scoring Set
                for (int i2 = 0; i2 < m_Config.scoreForSetsOfCardsInWonTricks.Count; i2++)
                {
                    // A set counts only when every card is found: a missing card breaks out early,
                    // and the bonus is added when the last index is reached, so a set with no
                    // cards never scores.
                    for (int j2 = 0; j2 < m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Count; j2++)
                    {
                        bool foundCard = false;
                        for (int k = 0; k < wonThisRoundCards.Count; k++)
                        {
                            if (wonThisRoundCards[k].UniqueID == m_Config.scoreForSetsOfCardsInWonTricks[i2].cards[j2])
                            {
                                foundCard = true;
                                break;
                            }
                        }

                        if (!foundCard)
                        {
                            break;
                        }

                        if (j2 == m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Count - 1)
                        {
                            scoringSetMet = true;
                            playerSetTotalScore += m_Config.scoreForSetsOfCardsInWonTricks[i2].scoreForPlayer;
                            opponentSetTotalScore += m_Config.scoreForSetsOfCardsInWonTricks[i2].scoreForOpponents;
                        }
                    }
                }

                // Add basic scoring
                if (!scoringSetMet || !m_Config.scoringSetExcludesStandardScoring)
                {
                    // Card values count unless a set was met and the config says sets replace
                    // standard scoring.
                    playerRoundScore += wonTricksRoundScore;
                }

                // Add score from set
                playerRoundScore += playerSetTotalScore;

                // The opponents' set bonus goes to every team except this one.
                if (opponentSetTotalScore > 0)
                {
                    for (int z = 0; z < manager.Teams.Count; z++)
                    {
                        if (manager.Teams[z] == team)
                        {
                            continue;
                        }
                        manager.Teams[z].AddScore(opponentSetTotalScore);
                    }
                }

                // Adding the difference leaves the team score equal to playerRoundScore: with 10
                // before and 14 computed, 4 is added and listeners receive 14.
                int previousScore = team.GetScore();
                team.AddScore(playerRoundScore - previousScore, Team.ScoreType.TRICK_WON);
            }
        }
    }

    public class TrickCardScoreHandler : ScoreHandler
    {
        ScoringConfig m_Config;

        public TrickCardScoreHandler(ScoringConfig config)
        {
            m_Config = config;
        }

        /// <summary>
        /// Card values come only from the just-earned list filled through
        /// TrickPlayer.AddEarnedPileCard, while set checks look at the full won pile.
        /// </summary>
        public override void CalculateScore(Team team, CardGameManager manager)
        {
            int numberOfTeamPlayers = team.GetPlayers().Count;

            for (int i = 0; i < numberOfTeamPlayers; ++i)
            {
                TrickPlayer teamPlayer = team.GetPlayers()[i];
                int playerRoundScore = 0;
                Pile wonTricksPile = teamPlayer.GetWonTricksPile();
                List<Card> wonThisRoundCards = wonTricksPile.GetCards();
                List<Card> justEarnedTrickPile = teamPlayer.GetEarnedTrickPile();
                
                int wonTricksRoundScore = 0;
                
                int playerSetTotalScore = 0;
                int opponentSetTotalScore = 0;

                bool scoringSetMet = false;

                // Basic scoring
                for (int j = 0; j < justEarnedTrickPile.Count; j++)
                {
                    if (m_Config.scoreForCardsInWonTricks.ContainsKey(justEarnedTrickPile[j].UniqueID))
                    {
                        wonTricksRoundScore += m_Config.scoreForCardsInWonTricks[justEarnedTrickPile[j].UniqueID];
                    }
                }

                // With no just-earned cards, set checks are skipped, so a player who did not take
                // this trick completes no set here.
                if(justEarnedTrickPile.Count>0)
                {
                    for (int i2 = 0; i2 < m_Config.scoreForSetsOfCardsInWonTricks.Count; i2++)
                    {
                        // A won pile smaller than the set cannot contain it.
                        if (wonThisRoundCards.Count < m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Count)
                        {
                            continue;
                        }

                        // Only sets touched by the new trick are rechecked.
                        bool needToCheck = false;
                        for (int j = 0; j < justEarnedTrickPile.Count; j++)
                        {
                            if (m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Contains(justEarnedTrickPile[j].UniqueID))
                            {
                                needToCheck = true;
                                break;
                            }
                        }
                        if(needToCheck == false)
                        {
                            continue;
                        }


                        // Counts won-pile cards whose ids belong to the set; a 4-card set is met
                        // once at least 4 won cards belong to it and one came in this trick.
                        int foundCardCount = 0;
                        for (int j = 0; j < wonThisRoundCards.Count; j++)
                        {
                            if (m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Contains(wonThisRoundCards[j].UniqueID))
                            {
                                foundCardCount++;
                            }
                        }
                        if (foundCardCount >= m_Config.scoreForSetsOfCardsInWonTricks[i2].cards.Count)
                        {
                            scoringSetMet = true;
                            playerSetTotalScore += m_Config.scoreForSetsOfCardsInWonTricks[i2].scoreForPlayer;
                            opponentSetTotalScore += m_Config.scoreForSetsOfCardsInWonTricks[i2].scoreForOpponents;
                        }
                    }
                }

                // Add basic scoring
                if (!scoringSetMet || !m_Config.scoringSetExcludesStandardScoring)
                {
                    playerRoundScore += wonTricksRoundScore;
                }

                // Add score from set
                playerRoundScore += playerSetTotalScore;

                if (opponentSetTotalScore > 0)
                {
                    for (int z = 0; z < manager.Teams.Count; z++)
                    {
                        if (manager.Teams[z] == team)
                        {
                            continue;
                        }
                        manager.Teams[z].AddScore(opponentSetTotalScore,Team.ScoreType.SHOOT_THE_MOON);
                    }
                }

                // The score type tells listeners what happened: a met set is reported as
                // SHOOT_THE_MOON and fires the player's event, a taken trick as TRICK_WON,
                // otherwise TRICK_LOSE with 0 added, because no just-earned cards means no card or
                // set points.
                if (scoringSetMet)
                {
                    team.AddScore(playerRoundScore, Team.ScoreType.SHOOT_THE_MOON);
                    teamPlayer.TriggerShootTheMoon();
                }
                else if (justEarnedTrickPile.Count > 0)
                {
                    team.AddScore(playerRoundScore, Team.ScoreType.TRICK_WON);
                }
                else
                {
                    team.AddScore(playerRoundScore, Team.ScoreType.TRICK_LOSE);
                }
            }
        }
    }

    public class TricksTakenScoreHandler : ScoreHandler
    {
        private ScoringConfig m_Config;

        public TricksTakenScoreHandler(ScoringConfig config)
        {
            m_Config = config;
        }

        public override void CalculateScore(Team team, CardGameManager manager)
        {
            int tricksTaken = 0;

            // Tricks are summed over all team members, so players with 4 and 3 give 7.
            for (int i = 0; i < team.GetPlayers().Count; i++)
            {
                TrickPlayer teamPlayer = team.GetPlayers()[i];

                tricksTaken += manager.RoundData.GetNumberOfWonTricks(teamPlayer);
            }

            // Looks up by team type, then trick count; if the table maps MAKER and 7 to 10, a
            // maker team with 7 tricks gains 10, and a missing key adds nothing and fires no score
            // event.
            if (m_Config.scoreForNumberOfTricks.Count > 0 && m_Config.scoreForNumberOfTricks.ContainsKey(team.teamType))
            {
                if (m_Config.scoreForNumberOfTricks[team.teamType].ContainsKey(tricksTaken))
                {
                    team.AddScore(m_Config.scoreForNumberOfTricks[team.teamType][tricksTaken], Team.ScoreType.TRICK_WON);
                }
            }
        }
    }
}
