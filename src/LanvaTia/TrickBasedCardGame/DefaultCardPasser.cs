/*
 * Decides the passing direction for the current round and which player gets a given player's
 * passed cards. The config's style is used as it is, except CYCLE, which turns into left, right,
 * across and keep in turn by round number. The receiver is then found by moving the giver's index
 * around the table, wrapping at either end.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public class DefaultCardPasser : AbstractCardPasser
    {
        private CardPassingConfig m_Config;

        public DefaultCardPasser(CardPassingConfig cardPassingConfig)
        {
            m_Config = cardPassingConfig;
        }

        public override int GetNumberOfCardsToPass()
        {
            return m_Config.numberOfCardsPassed;
        }

        public override CardPassingConfig.CardPassingStyle GetCurrentPassingStyle(CardGameManager manager)
        {
            return GetCurrentPassingStyle(manager.RoundNumber);
        }

        private CardPassingConfig.CardPassingStyle GetCurrentPassingStyle(int trickNumber)
        {
            CardPassingConfig.CardPassingStyle passingStyle = m_Config.cardPassingStyle;

            if (passingStyle == CardPassingConfig.CardPassingStyle.CYCLE)
            {
                // Round 1 gives LEFT, 2 RIGHT, 3 ACROSS, 4 KEEP and 5 LEFT again. For round 0 the
                // C# remainder is -1, no case matches, and CYCLE itself is returned.
                switch ((trickNumber - 1) % 4)
                {
                    case 0:
                        passingStyle = CardPassingConfig.CardPassingStyle.LEFT;
                        break;
                    case 1:
                        passingStyle = CardPassingConfig.CardPassingStyle.RIGHT;
                        break;
                    case 2:
                        passingStyle = CardPassingConfig.CardPassingStyle.ACROSS;
                        break;
                    case 3:
                        passingStyle = CardPassingConfig.CardPassingStyle.KEEP;
                        break;
                }
            }

            return passingStyle;
        }

        public override TrickPlayer GetPlayerReceivingPassedCardsFromPlayer(CardGameManager manager, TrickPlayer trickPlayer)
        {
            int indexOfPlayer = trickPlayer.GetIndex();
            CardPassingConfig.CardPassingStyle passingStyle = GetCurrentPassingStyle(manager);

            if (passingStyle == CardPassingConfig.CardPassingStyle.LEFT)
            {
                indexOfPlayer++;
                if (indexOfPlayer >= manager.Players.Count)
                {
                    indexOfPlayer -= manager.Players.Count;
                }
            }
            else if (passingStyle == CardPassingConfig.CardPassingStyle.RIGHT)
            {
                indexOfPlayer--;
                if (indexOfPlayer < 0)
                {
                    indexOfPlayer = manager.Players.Count - 1;
                }
            }
            else if (passingStyle == CardPassingConfig.CardPassingStyle.ACROSS)
            {
                // Moves half the player count away, rounded down. Example with four players: index
                // 3 becomes 5, and subtracting 4 gives 1.
                indexOfPlayer += manager.Players.Count / 2;
                if (indexOfPlayer >= manager.Players.Count)
                {
                    indexOfPlayer -= manager.Players.Count;
                }
            }

            // For KEEP, or any other style, the index is unchanged and the giver is returned as
            // its own receiver.
            return manager.GetPlayerAtIndex(indexOfPlayer);
        }
    }
}
