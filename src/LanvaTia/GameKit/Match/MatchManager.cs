using System.Collections.Generic;
using System.Linq;
using Hearts;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Match.GameMode;
using Zenject;

namespace LanvaTia.GameKit.Match
{
    /// <summary>
    /// Keeps the game modes (GameModeConfig, loaded with the global data), the mode being played,
    /// the opponents chosen for the match and the last result of each mode.
    /// </summary>
    public class MatchManager : AbstractGameSystem
    {
        [Inject]
        private GameData _gameData;

        /// <summary>
        /// While false (set by the quest action ActionEnableMatchReward) the rank bundles are not
        /// granted at the end of a match.
        /// </summary>
        public bool enableEndOfMatchReward = true;

        private readonly List<GameModeData> _modes = new List<GameModeData>();
        private readonly List<ChoosenOpponent> _choosenOpponents = new List<ChoosenOpponent>();
        private readonly Dictionary<string, MatchResultData> _results = new Dictionary<string, MatchResultData>();
        private GameModeData _playingMode;

        private void Start()
        {
            _gameData.OnGlobalDataLoaded += OnGlobalDataLoaded;
        }

        private void OnGlobalDataLoaded()
        {
            _modes.Clear();
            _modes.AddRange(_gameData.GetGlobalData<GameModeConfig>().Modes);
            // The opponent select screen reads the playing mode's cost when the main menu loads, before a mode is played.
            _playingMode = _modes.FirstOrDefault();
        }

        public GameModeData[] GetModes()
        {
            return _modes.ToArray();
        }

        public void AddGameMode(GameModeData mode)
        {
            _modes.Add(mode);
        }

        /// <summary>
        /// An id of no known mode leaves no mode playing.
        /// </summary>
        public void SetPlayingMode(string modeId)
        {
            _playingMode = _modes.Find(m => m.ModeId == modeId);
        }

        public GameModeData GetCurrentPlayingMode
        {
            get { return _playingMode; }
        }

        public void ClearChoosenOpponents()
        {
            _choosenOpponents.Clear();
        }

        public void AddChoosenOpponent(string id, string rewardId)
        {
            _choosenOpponents.Add(new ChoosenOpponent(id, rewardId));
        }

        /// <summary>
        /// In seat order: entry i sits at seat i + 1.
        /// </summary>
        public List<ChoosenOpponent> GetChoosenOpponents()
        {
            return _choosenOpponents;
        }

        public List<OpponentCharacter> GetChoosenOpponent()
        {
            OpponentCharacterSet set = _gameData.GetGlobalData<OpponentCharacterSet>();
            return _choosenOpponents.Select(o => set.Find(o.id)).ToList();
        }

        /// <summary>
        /// Null when the mode has no result yet.
        /// </summary>
        public MatchResultData GetMatchResult(string modeId)
        {
            MatchResultData result;
            return _results.TryGetValue(modeId, out result) ? result : null;
        }

        public void SetMatchResult(string modeId, MatchResultData result)
        {
            _results[modeId] = result;
        }
    }
}
