/*
 * Base for the scoring rules that add to one team's score from the manager's round state.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public abstract class ScoreHandler
    {
        public abstract void CalculateScore(Team team, CardGameManager manager);
    }
}
