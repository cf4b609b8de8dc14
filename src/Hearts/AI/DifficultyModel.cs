/*
 * Tuning data for the card-game AI. DifficultyModel holds personality and threshold values for one
 * base difficulty, and LevelConfig holds placing weights, a strategy and a minimum simulation
 * count for one level. Determine takes a summary node whose children are keyed by card and keeps
 * only the cards the player may play. It scores each remaining card from its first-to-fourth place
 * counts and returns the highest scorer.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.TrickBasedCardGame.AI;
using LanvaTia.CardEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;

namespace Hearts.AI
{
    public class DifficultyModel
    {
        /// <summary>
        /// AIData.GetAI matches models on this field and returns the first one with the requested
        /// difficulty.
        /// </summary>
        [ManifestId]
        public CardGameAI.BaseDifficulty baseDifficulty = CardGameAI.BaseDifficulty.MEDIUM;
        public float timid = 1f;
        public float bold = 1f;
        public float tactical = 1f;

        public int stmBlockQueenThreshold = 8;
        public int stmBlockHeartThreshold = 5;
        public float interestInLeadingSpadesWithQueen = 1f;
        public float interestInLeadingSpadesWithoutQueen = 1f;
        public int shootTheMoonLosingTrickThreshold = 5;
        public int switchToShootingTheMoonThreshold = 8;

        public float fallbackThreshold;
        public int queenLocationCheatLevel;
        public bool cardPassingOptimizationCheat;
    }

    [Serializable]
    public class LevelConfig
    {
        /// <summary>
        /// AIData.Level looks up configs by this level number.
        /// </summary>
        [ManifestId]
        public int level;
        [ManifestId]
        public Strategy strategy;
        public float firstWeight;
        public float secondWeight;
        public float thirdWeight;
        public float fourthWeight;
        public int minSimulation;

        /// <summary>
        /// Picks the playable child with the highest weighted placing score, where the score is
        /// (first*w1 + second*w2 + third*w3 + fourth*w4) divided by the absolute sum of the
        /// weights, or left undivided when the weights sum to zero. For example, rates
        /// 0.5/0.25/0.25/0 with weights 3/1/-1/-3 give (1.5+0.25-0.25) = 1.5 undivided.
        /// </summary>
        public Card Determine(Node sumary, TrickPlayer player)
        {
            var playableCards = player.GetPlayableCards();
            float firstWeight = this.firstWeight;
            float secondWeight = this.secondWeight;
            float thirdWeight = this.thirdWeight;
            float fourthWeight = this.fourthWeight;
            Card bestDecision = null;
            float bestSuccessRate = float.MinValue;

            // The Individual strategy scores placings at the player's own index; Cooperation
            // always passes index 0 to the reward summary.
            int playerSum = strategy == Strategy.Individual ? player.GetIndex() : 0;
            StringBuilder builder = new StringBuilder();
            foreach (var item in sumary.childNodes)
            {
                if (playableCards.Contains(item.Key))
                {
                    var playerReward = item.Value.reward.Sumary(playerSum);
                    // Place counts become fractions of the child's visits; for example, 5 firsts
                    // in 20 visits gives 0.25.
                    float firstRate = (float) playerReward.nFirst / (float) item.Value.visits;
                    float secondRate = (float) playerReward.nSecond / (float) item.Value.visits;
                    float thirdRate = (float) playerReward.nThird / (float) item.Value.visits;
                    float fourthRate = (float) playerReward.nFourth / (float) item.Value.visits;
                    float numerator = firstRate * firstWeight + secondRate * secondWeight + thirdRate * thirdWeight + fourthRate * fourthWeight;
                    float deNominaator = Mathf.Abs(firstWeight + secondWeight + thirdWeight + fourthWeight);
                    float successRate = deNominaator > 0f ? numerator / deNominaator : numerator;
                    builder.AppendLine($" Card {item.Key.UniqueID} E: {successRate}  | {item.Value.reward.InfoAt(playerSum)}");
                    // The comparison is strictly greater, so on a tie the earlier child in
                    // iteration order is kept.
                    if(successRate > bestSuccessRate)
                    {
                        bestDecision = item.Key;
                        bestSuccessRate = successRate;
                    }
                }
            }
            // Assumes at least one child is a playable card, since the chosen card is read here.
            builder.AppendLine($"Visit {sumary.visits} - Card Choose {bestDecision.UniqueID} ");
            return bestDecision;
        }

        /// <summary>
        /// Selects whose placings Determine scores.
        /// </summary>
        public enum Strategy
        {
            Individual = 0,
            Cooperation = 1
        }
    }
}
