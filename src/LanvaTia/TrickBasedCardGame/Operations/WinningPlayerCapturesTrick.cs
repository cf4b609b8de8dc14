/*
 * Settles a finished trick. It clears the score changes in the trick information and asks the
 * evaluator for the winner's index. Every other seat gets LoseTrick, the play area's cards go to
 * the winner's won-tricks and earned piles, the play area is cleared and the winner's count in
 * RoundData rises. The information object is exposed so other steps can read the winner.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class WinningPlayerCapturesTrick : CardGameOperation
    {
        private TrickCompleteInformation m_Information;

        private AbstractCardEvaluator m_CardEvaluator;

        public TrickCompleteInformation Information {
            get {
                return m_Information;
            }
        }

        public WinningPlayerCapturesTrick(AbstractCardEvaluator evaluator, TrickCompleteInformation information)
        {
            this.m_CardEvaluator = evaluator;
            this.m_Information = information;
        }

        public override void Handle(CardGameManager manager)
        {
            this.m_Information.changeScores.Clear ();

            this.m_Information.winningPlayerIndex = this.m_CardEvaluator.DetermineTrickWinner (manager);

            // silent override for displaying logic
            TrickPlayer winningPlayer = manager.GetPlayerAtIndex (this.m_Information.winningPlayerIndex);
            // Walks seats 0 through 3, whatever the player count.
            for (int i = 0; i < 4; ++i) {
                if (i != this.m_Information.winningPlayerIndex) {
                    TrickPlayer player = manager.GetPlayerAtIndex (i);
                    player.LoseTrick ();
                }
            }

            List<Card> cards = manager.Table.PlayArea.GetCards ();

            // winner captures trick by adding cards to won tricks pile
            winningPlayer.AddCardsToWonTricksPile (cards);

            winningPlayer.AddEarnedPileCard (cards);

            // clear play area once they have all been captured
            manager.Table.PlayArea.Clear ();

            // A first win adds the entry at 0, so the increment below leaves it at 1.
            if (!manager.RoundData.numberOfWonTricks.ContainsKey (winningPlayer)) {
                manager.RoundData.numberOfWonTricks.Add (winningPlayer, 0);
            }
            manager.RoundData.numberOfWonTricks [winningPlayer]++;

            this.Complete ();
        }
    }
}
