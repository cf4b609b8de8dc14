/*
 * Defines how a trick winner is determined as an int and lets individual cards get a custom rank
 * and trump status by unique id.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractCardEvaluator
    {
        public abstract int DetermineTrickWinner(CardGameManager manager);

        public abstract void SetCustomCardStrength(string uniqueId, int newRank, bool isTrump);
        public abstract void ClearCustomCardStrengths();
    }
}
