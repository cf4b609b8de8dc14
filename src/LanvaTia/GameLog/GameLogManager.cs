/*
 * Records play history as a list of games, each holding an ordered list of rounds, and renders it
 * all as one text report. GameLogManager tracks the game and the round being written.
 * CreateNewGame must run before CreateNewRound or the first read of CurrentRoundLog, because each
 * new round is appended to the current game.
 */
using System.Collections.Generic;

namespace LanvaTia.GameLog
{
    public class GameLogManager 
    {
        private GameLogModel			_currentGameLog;

        private	RoundLogModel			_currentRoundLog;

        private List<GameLogModel>		_listGameLog = new List<GameLogModel>();

        /// <summary>
        /// Creates a round on first access. CreateNewGame does not reset it, so after a new game
        /// this keeps returning the earlier round until CreateNewRound is called.
        /// </summary>
        public RoundLogModel CurrentRoundLog { 
            get
            {
                if (_currentRoundLog == null)
                {   
                    CreateNewRound();
                }
                return _currentRoundLog;
            }
        }

        public void CreateNewGame()
        {
            _currentGameLog = new GameLogModel();
            _listGameLog.Add(_currentGameLog);
        }

        public void	CreateNewRound()
        {
            _currentRoundLog = new RoundLogModel();
            _currentGameLog.AddRound(_currentRoundLog);
        }

        public string PrintLog()
        {
            string result = string.Empty;
            for (int gameLogIndex = 0; gameLogIndex < _listGameLog.Count; gameLogIndex++)
            {
                // Games are numbered from 0 in the order they were created.
                result += " ------ Game " + gameLogIndex + "\n";
                result += _listGameLog[gameLogIndex].PrintLog() + "\n";
            }
            return result;
        }
    }

    public class GameLogModel
    {
        List<RoundLogModel> _listRoundModel = new List<RoundLogModel>();

        public void AddRound(RoundLogModel model)
        {
            _listRoundModel.Add(model);
        }

        public string PrintLog()
        {
            string result = string.Empty;
            // Each round prints four sections in a fixed order: hands before passing, hands after
            // passing, scores, then tricks.
            for (int roundLogIndex = 0; roundLogIndex < _listRoundModel.Count; roundLogIndex++)
            {
                result += "-Round " + roundLogIndex + "\n";
                result += _listRoundModel[roundLogIndex].PrintLogPlayerHandBeforePass() + "\n";
                result += _listRoundModel[roundLogIndex].PrintLogPlayerHandAfterPass() + "\n";
                result += _listRoundModel[roundLogIndex].PrintLogPlayerScore() + "\n";
                result += _listRoundModel[roundLogIndex].PrintLogTrick() + "\n";
            }
            return result;
        }
    }
}
