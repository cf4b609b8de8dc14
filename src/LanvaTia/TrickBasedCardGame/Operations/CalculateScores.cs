/*
 * Runs the score manager and records how much each player's score changed. Scores are captured
 * first, then the handlers run, and the differences are appended to the trick information in
 * player order. Outside simulation, each player whose score went up has SadAfterTrick called, and
 * the operation then signals completion.
 */
using System.Linq;
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class CalculateScores : CardGameOperation
	{
		private AbstractScoreManager m_ScoreHandler;
		private TrickCompleteInformation m_Information;

        private List<int> _listbefore = new List<int>(4);

		public CalculateScores (AbstractScoreManager scoreHandler, TrickCompleteInformation information)
		{
			m_ScoreHandler = scoreHandler;
			m_Information = information;
		}

		public override void Handle (CardGameManager manager)
		{
            // Reused buffer; it is cleared so its indexes line up with manager.Players for this
            // call.
            _listbefore.Clear();
            for (int i = 0; i < manager.Players.Count; i++)
            {
                TrickPlayer player = manager.Players[i];
                _listbefore.Add(player.GetScore());
            }

            m_ScoreHandler.CalculateScores (manager);

            for (int i = 0; i < manager.Players.Count; i++)
            {
                TrickPlayer player = manager.Players[i];
                int score = player.GetScore();
                int befoScore = _listbefore[i];

                // Example: a score of 10 before and 13 after appends 3, and an unchanged score
                // appends 0.
                int change = score - befoScore;

                m_Information.changeScores.Add(change);
             }
            if(!manager.IsSimulation)
            {
			List<int> after = manager.Players.Select (x => x.GetScore ()).ToList ();
			for (int i = 0; i < _listbefore.Count; i++)
			{
				if (after [i] > _listbefore [i])
				{
					manager.GetPlayerAtIndex (i).SadAfterTrick ();
				}
			}
            }

			Complete ();
		}
	}
}
