/*
 * Tells each player to clean its earned trick pile, then signals completion; the work itself is
 * done in the player's CleanEarnedTrickPike.
 */
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class CleanupEarnedTrickPile : CardGameOperation
	{
		public CleanupEarnedTrickPile ()
		{
		}

		public override void Handle (CardGameManager manager)
		{
			for (int i = 0; i < manager.Players.Count; i++)
			{
				TrickPlayer player = manager.Players [i];
				player.CleanEarnedTrickPike ();
			}

			this.Complete ();
		}
	}
}
