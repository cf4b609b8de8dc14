/*
 * Shuffles the table's deck in place and completes at once.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class ShuffleDeck : CardGameOperation
    {
        public ShuffleDeck()
        {
        }

        public override void Handle(CardGameManager manager)
        {
            manager.Table.Deck.Shuffle ();

            this.Complete ();
        }
    }
}
