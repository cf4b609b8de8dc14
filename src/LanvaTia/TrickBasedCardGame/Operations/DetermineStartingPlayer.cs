/*
 * Sets both the leading and the active player to the first-trick starter chosen by the play logic,
 * so the leader plays first. The index can be -1 when the play logic finds no starter.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class DetermineStartingPlayer : CardGameOperation
	{
		private AbstractPlayLogic m_PlayLogic;

		public DetermineStartingPlayer (AbstractPlayLogic playLogic)
		{
			m_PlayLogic = playLogic;
		}

		public override void Handle (CardGameManager manager)
		{
			manager.leadingPlayerIndex = m_PlayLogic.DetermineStartingPlayerForFirstTrick (manager);
			manager.activePlayerIndex = manager.leadingPlayerIndex;
			Complete ();
		}
	}
}
