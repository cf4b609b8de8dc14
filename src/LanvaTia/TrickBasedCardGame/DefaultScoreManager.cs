/*
 * Runs every registered score handler for every team. The handlers compute and store the scores
 * themselves, so this class only sets the order: for each team in manager.Teams, every handler in
 * the order it was added.
 */
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame
{
    public class DefaultScoreManager : AbstractScoreManager
    {
        private ScoringConfig m_Config;
        private List<ScoreHandler> m_ScoreHandlers = new List<ScoreHandler>();

        public DefaultScoreManager (ScoringConfig scoringConfig)
        {
            m_Config = scoringConfig;
        }

        public override void AddScoreHandler (ScoreHandler scoreHandler)
        {
            m_ScoreHandlers.Add (scoreHandler);
        }

        public override void CalculateScores (CardGameManager manager)
        {
            List<Team> teams = manager.Teams;
            for (int t = 0; t < teams.Count; t++)
            {
                Team team = teams [t];
                for (int i = 0; i < m_ScoreHandlers.Count; i++)
                {
                    ScoreHandler handler = m_ScoreHandlers [i];
                    // With no handlers added, CalculateScores does nothing.
                    handler.CalculateScore (team, manager);
                }
            }
        }
    }
}
