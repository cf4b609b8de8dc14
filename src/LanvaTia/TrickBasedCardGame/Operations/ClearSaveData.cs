/*
 * Clears the manager's save data and signals completion in the same call.
 */
using UnityEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class ClearSaveData : CardGameOperation
	{
		public ClearSaveData ()
		{
		}

		public override void Handle (CardGameManager manager)
		{
			manager.ClearSaveData ();
			this.Complete ();
		}
	}
}
