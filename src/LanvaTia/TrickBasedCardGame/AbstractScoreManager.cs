/*
 * Defines score calculation for a game, built from registered score handlers.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractScoreManager
    {
        public abstract void AddScoreHandler(ScoreHandler scoreHandler);
        public abstract void CalculateScores(CardGameManager manager);
    }
}
