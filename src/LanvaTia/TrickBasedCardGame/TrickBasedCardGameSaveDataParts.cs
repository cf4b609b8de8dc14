/*
 * Save records that name players by seat index and cards by text. RoundSaveData carries what
 * RoundData.PrepareToSave writes and RoundData.Loaded reads back. TeamSaveData keeps a team's
 * type, score, bags and member seats, and TeamScore keeps members' indexes next to a list of
 * scores.
 */
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame {
    public class PlayerSaveData
    {
        public string id = string.Empty;
        public bool active = true;

        public List<string> wonTricksPile = new List<string>();

        public List<string> hand = new List<string>();
    }

    public class RoundSaveData
    {
        /// <summary>
        /// Null or empty means no suit was broken, matching RoundData.HasSuitBeenBroken.
        /// </summary>
        public string cardBeenBroken = null;

        public Dictionary<int, Bid> playersBidsSaveData = new Dictionary<int, Bid>();

        public Dictionary<int, int> numberOfWonTricksSaveData = new Dictionary<int, int>();

        public int trickNumber = 1;

        /// <summary>
        /// Seat index of the dealer, turned back into a player on load.
        /// </summary>
        public int dealer = 0;
    }
    
    public class TeamSaveData
    {
        public Team.TeamType teamType;
        
        public int score = 0;

        public int bags = 0;

        public List<int> playerIndicesSaveData = new List<int>();
    }

    public class TeamScore {
    // team score index
        public List<int> playerIdxs = new List<int>();
        public List<int> scores = new List<int>();
    }
}
