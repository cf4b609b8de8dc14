/*
 * After a trick, lets the play logic set leadingPlayerIndex from the trick information it was
 * given. It then makes that leader the active player, so the next card request goes to the leader.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class SetLeadingPlayer : CardGameOperation
    {
        private TrickCompleteInformation m_Information;

        private AbstractPlayLogic m_PlayLogic;

        public SetLeadingPlayer(AbstractPlayLogic playLogic, TrickCompleteInformation information)
        {
            this.m_PlayLogic = playLogic;
            this.m_Information = information;
        }

        public override void Handle(CardGameManager manager)
        {
            m_PlayLogic.SetLeadingPlayer (manager, this.m_Information);

            // leading player will lead by playing a card
            manager.activePlayerIndex = manager.leadingPlayerIndex;

            this.Complete ();
        }
    }
}
