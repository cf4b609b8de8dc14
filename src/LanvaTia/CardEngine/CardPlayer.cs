/*
 * Gives a player one Hand, created with it and returned live.
 */
namespace LanvaTia.CardEngine
{
    public class CardPlayer
    {
        private Hand m_Hand = new Hand();

        public CardPlayer()
        {
        }

        public Hand GetHand()
        {
            return m_Hand;
        }
    }
}
