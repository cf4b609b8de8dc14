using UnityEngine;
using HutongGames.PlayMaker;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.Console
{
    /// <summary>
    /// Names used by the game-result cheat command, covering its actions and its flags.
    /// </summary>
    public static class GameResultCommand
    {
        #region constants

        /// <summary>
        /// Key under which the game-result cheat is enabled.
        /// </summary>
        public const string CHEAT_ENABLE_GAME_RESULT = "CheatGameResult";

        /// <summary>
        /// Action names: round outcomes, a round score entry, and whole-game outcomes.
        /// </summary>
        public const string WIN_ROUND = "win_round";
        public const string LOSE_ROUND = "lose_round";
        public const string TIE_ROUND = "tie_round";
        public const string SCORE_ROUND = "score_round";
        public const string WIN_GAME = "win_game";
        public const string LOSE_GAME = "lose_game";

        //Command flag names
        public const string CHEAT_GAME_RESULT_PLAYER_1_SCORE = "Player1Score";
        /// <summary>
        /// Flag names follow one pattern per seat, numbered 1 to 4.
        /// </summary>
        public const string CHEAT_GAME_RESULT_PLAYER_2_SCORE = "Player2Score";
        public const string CHEAT_GAME_RESULT_PLAYER_3_SCORE = "Player3Score";
        public const string CHEAT_GAME_RESULT_PLAYER_4_SCORE = "Player4Score";

        #endregion

        /// <summary>
        /// When the running match's trick in play completes, its round ends with these round scores, seat 0
        /// first, through the round-complete step; the end-of-game check then starts the next round or ends the match.
        /// </summary>
        public static void EndRound(params int[] scores)
        {
            var game = RunningGame;
            CardGameState.StateCompleteDelegate endRound = null;
            endRound = () =>
            {
                game.TrickCompleteState.onComplete -= endRound;
                for (int i = 0; i < scores.Length; i++)
                {
                    game.GetPlayerAtIndex(i).Team.SetScore(scores[i]);
                }
                game.ForceNextState(game.RoundCompleteState);
            };
            game.TrickCompleteState.onComplete += endRound;
        }

        /// <summary>
        /// The score that ends the running match.
        /// </summary>
        public static int EndScore
        {
            get { return RunningGame.EndOfGame.value; }
        }

        /// <summary>
        /// The running match, read from the PlayMaker global "GameMgr" as the other in-game commands read it.
        /// </summary>
        static CardGameManager RunningGame
        {
            get { return (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value; }
        }
    }

}
