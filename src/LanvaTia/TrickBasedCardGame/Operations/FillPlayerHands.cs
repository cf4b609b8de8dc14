/*
 * Has the dealer fill every player's hand, then signals completion, so the deal is done before
 * onComplete is notified.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class FillPlayerHands : CardGameOperation
	{
		private AbstractDealer m_Dealer;

		public FillPlayerHands (AbstractDealer dealer)
		{
			m_Dealer = dealer;
		}

		public override void Handle (CardGameManager manager)
		{
			m_Dealer.FillPlayersHands (manager);
			this.Complete ();
		}
	}
}
