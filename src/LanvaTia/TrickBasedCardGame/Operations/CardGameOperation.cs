/*
 * Base for one step of the game flow: a subclass does its work in Handle and then calls Complete,
 * which notifies onComplete if one is set.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
	public abstract class CardGameOperation
	{
		public ICardGameOperationDelegate onComplete;

		public abstract void Handle (CardGameManager manager);

		protected CardGameOperation ()
		{
		}

		protected void Complete ()
		{
			if (onComplete != null)
			{
				onComplete.OperationComplete ();
			}
		}
	}
}
