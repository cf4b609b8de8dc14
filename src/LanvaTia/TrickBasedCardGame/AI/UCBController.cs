/*
 * Drives one simulated player by answering its input requests: SetPlayer subscribes to the
 * player's input event, and each request is routed to passing, card play or bidding. Card play
 * works against a search tree. At the root, a preset nextCard is played whenever it is playable.
 * Otherwise the first playable card not yet a child of activeNode is added and played, or, if
 * every playable card already has a child, the least-visited one is chosen. Passing and bidding
 * simply take the first options available. SetPlayer must be called before any input arrives.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.AI
{
    public class UCBController
    {
        private CardGameManager m_SimulationGame;
        public Node activeNode;
        public Node rootNode;
        private TrickPlayer m_Player;
        public Card nextCard = null;
        /// <summary>
        /// Reused buffer for the cards being passed, cleared on every pass.
        /// </summary>
        private List<Card> _passCards = new List<Card>(3);

        public UCBController(CardGameManager simulationGame)
        {
            this.m_SimulationGame = simulationGame;
        }

        public void SetPlayer(TrickPlayer player)
        {
            this.m_Player = player;
            // From here on, each input request from this player reaches InputRequested.
            this.m_Player.onInputRequired += InputRequested;
        }

        public void InputRequested(TrickPlayer.InputType inputType)
        {
            switch (inputType)
            {
                case TrickPlayer.InputType.PLAY_CARD:
                    PlayCard();
                    break;
                case TrickPlayer.InputType.PASS_CARDS:
                    PassCards();
                    break;
                case TrickPlayer.InputType.BID:
                    Bid();
                    break;
                // Other input types get no response from this controller.
                default:
                    break;
            }
        }

        private void PassCards()
        {
            // Pass the first cards of the hand. This doesn't really matter because if the simulation
            // is correctly set up, the other players will pass cards before this player.
            _passCards.Clear();
            int totalNumberOfCardsToPass = this.m_Player.GetNumberOfCardsToPass();
            // Takes hand positions 0 to count-1, so the hand must hold at least that many cards.
            for (int i = 0; i < totalNumberOfCardsToPass; i++)
            {
                _passCards.Add(this.m_Player.GetHand().GetCardAtIndex(i));
            }
            this.m_Player.PassCards(_passCards);
        }

        private void PlayCard()
        {
            List<Card> cards = this.m_Player.GetPlayableCards();
            Card selectedCard = null;

            // The forced card applies only while activeNode is the root and only if it is
            // currently playable; it is added as a child if missing, so the root has a node for
            // the card played.
            if (nextCard != null && cards.Contains(nextCard) == true && this.activeNode == this.rootNode)
            {
                if (this.activeNode.Contains(nextCard) == false)
                {
                    this.activeNode.AddNode(nextCard);
                }
                selectedCard = nextCard;
            }
            else
            {
                int numberOfVisits = int.MaxValue; // We want to find the node that has been simulated the fewest times
                // Example: cards A, B, C with child visits 5, 2, 7 pick B; if C had no child, C
                // would be added and chosen as soon as it is reached. Ties keep the earlier card
                // because the comparison is strict.
                for (int i = 0; i < cards.Count; i++)
                {
                    Card card = cards[i];
                    if (this.activeNode.Contains(card) == false)
                    {
                        this.activeNode.AddNode(card);
                        selectedCard = card;
                        break;
                    }
                    else
                    {
                        Node node = this.activeNode.Child(card);
                        if (node.visits < numberOfVisits)
                        {
                            numberOfVisits = node.visits;
                            selectedCard = card;
                        }
                    }
                }
            }
            // selectedCard is still null here only when there are no playable cards.
            this.m_Player.PlayCardFromHand(selectedCard);
        }

        private void Bid()
        {
            // Always the first viable bid, so the list must not be empty.
            Bid selectedBid = this.m_Player.GetViableBids()[0];
            this.m_Player.SetBid(selectedBid);
        }
    }
}
