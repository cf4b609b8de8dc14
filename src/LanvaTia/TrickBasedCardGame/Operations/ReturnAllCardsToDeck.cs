/*
 * Has the dealer strategy gather every card back into the deck, then completes at once.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class ReturnAllCardsToDeck : CardGameOperation
    {
        private AbstractDealer m_Dealer;

        public ReturnAllCardsToDeck(AbstractDealer dealer)
        {
            this.m_Dealer = dealer;
        }

        public override void Handle(CardGameManager manager)
        {
            this.m_Dealer.ReturnAllCardsToDeck (manager);

            this.Complete ();
        }
    }
}
