/*
 * Snapshot of a whole game kept in profile data. It stores the round number, the leading and
 * active seats, trump and game type as text, difficulty and time played, the current and past
 * rounds, teams, per-seat player data keyed by index, and per-round team scores.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class TrickBasedCardGameSaveData : IProfileData {
        /// <summary>
        /// False until a game is stored, so a new profile has no game to resume.
        /// </summary>
        public bool activeGame = false;

        public int roundNumber;
        public int leadingPlayerIndex = 0;
        public int activePlayerIndex = 0;
        public string currentTrump;
        public string gameType;
        public int difficult;
        public float timePlayed = 0.0f;

        public RoundSaveData roundData = new RoundSaveData();

        public List<TeamSaveData> teams = new List<TeamSaveData>();

        public List<RoundSaveData> previousRounds = new List<RoundSaveData>();

        public Dictionary<int, PlayerSaveData> playerSaveData = new Dictionary<int, PlayerSaveData>();

        public List<TeamScore> roundScore = new List<TeamScore>();
    }
}
