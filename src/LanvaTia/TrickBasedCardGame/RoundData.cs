/*
 * Holds the changing state of one round: the broken-suit marker, bids, won-trick counts, the trick
 * number, the dealer, the trump suit and the cards played in each trick. Saving swaps player keys
 * for seat indices with GetIndex, and loading maps them back with GetPlayerAtIndex. CopyRoundData
 * does the same rebinding onto another manager's players. Loaded adds to the dictionaries, so it
 * expects a fresh instance; a player already present makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class RoundData
    {
        /// <summary>
        /// Null or empty means nothing is broken yet; any other text makes HasSuitBeenBroken true.
        /// </summary>
        public string cardBeenBroken = string.Empty;

        /// <summary>
        /// Counts every bid reply in the round, a changed bid included.
        /// </summary>
        public int numberOfTimesAPlayerHasBid = 0;

        public Dictionary<TrickPlayer, Bid> playersBids = new Dictionary<TrickPlayer, Bid>(4);

        /// <summary>
        /// One-based; AddToTrickHistory writes to index trickNumber-1.
        /// </summary>
        public int trickNumber = 1;

        public Dictionary<TrickPlayer, int> numberOfWonTricks = new Dictionary<TrickPlayer, int>(4);

        private TrickPlayer m_Dealer;

        public bool HasSuitBeenBroken {
            get {
                return !string.IsNullOrEmpty (this.cardBeenBroken);
            }
        }

        public void PrepareToSave(RoundSaveData roundSaveData)
        {
            roundSaveData.numberOfWonTricksSaveData.Clear ();
            foreach (KeyValuePair<TrickPlayer, int> entry in this.numberOfWonTricks) {
                roundSaveData.numberOfWonTricksSaveData.Add (entry.Key.GetIndex(), entry.Value);
            }
            roundSaveData.playersBidsSaveData.Clear ();
            foreach (KeyValuePair<TrickPlayer, Bid> entry in this.playersBids) {
                roundSaveData.playersBidsSaveData.Add (entry.Key.GetIndex(), entry.Value);
            }
            roundSaveData.cardBeenBroken = this.cardBeenBroken;
            roundSaveData.trickNumber = this.trickNumber;
            // Needs a dealer set beforehand; a null dealer throws here.
            roundSaveData.dealer = this.m_Dealer.GetIndex();
        }

        public void Loaded(CardGameManager manager, RoundSaveData roundSaveData)
        {
            foreach (KeyValuePair<int, int> entry in roundSaveData.numberOfWonTricksSaveData) {
                this.numberOfWonTricks.Add (manager.GetPlayerAtIndex (entry.Key), entry.Value);
            }
            foreach (KeyValuePair<int, Bid> entry in roundSaveData.playersBidsSaveData) {
                this.playersBids.Add (manager.GetPlayerAtIndex (entry.Key), entry.Value);
            }
            this.cardBeenBroken = roundSaveData.cardBeenBroken;
            this.trickNumber = roundSaveData.trickNumber;
            this.m_Dealer = manager.GetPlayerAtIndex(roundSaveData.dealer);
        }

        /// <summary>
        /// A player who has won nothing yet has no entry and reads as 0.
        /// </summary>
        public int GetNumberOfWonTricks(TrickPlayer player)
        {
            if (this.numberOfWonTricks.ContainsKey (player)) {
                return this.numberOfWonTricks [player];
            } else {
                return 0;
            }
        }

        public void SetDealer(TrickPlayer player)
        {
            this.m_Dealer = player;
        }

        public TrickPlayer GetDealer()
        {
            return this.m_Dealer;
        }

        /// <summary>
        /// Null means the player has not bid this round.
        /// </summary>
        public Bid GetBidForPlayer(TrickPlayer player)
        {
            if (this.playersBids.ContainsKey (player)) {
                return this.playersBids [player];
            }
            return null;
        }

        private Suit m_TrumpSuit;

        public Suit TrumpSuit { 
            get {
                return m_TrumpSuit;
            }
            set {
                m_TrumpSuit = value;
            }
        }
        private List<Dictionary<TrickPlayer, Card>> m_TrickHistory = new List<Dictionary<TrickPlayer, Card>> (13);

        public List<Dictionary<TrickPlayer, Card>> TrickHistory {
            get {
                return this.m_TrickHistory;
            }
            set {
                this.m_TrickHistory = value;
            }
        }

        public void AddToTrickHistory(TrickPlayer player, Card cardPlayed)
        {
            // Pads with empty tricks up to the current number. Example: trickNumber 3 and an empty
            // history give three entries, and the card goes into index 2. The same player played
            // twice in one trick makes Add throw.
            while (this.m_TrickHistory.Count < this.trickNumber) {
                this.m_TrickHistory.Add (new Dictionary<TrickPlayer, Card> (4));
            }
            this.m_TrickHistory [this.trickNumber - 1].Add (player, cardPlayed);
        }

        /// <summary>
        /// Rebuilds the destination from the source by seat index, so it works across two managers
        /// with different player objects. Bid objects are shared between both rounds, while the
        /// dealer and trump suit of the destination stay as they were.
        /// </summary>
        public static void CopyRoundData(RoundData sourceRoundData, RoundData destinationRoundData, CardGameManager sourceCardGame, CardGameManager destinationCardGame)
        {
            destinationRoundData.cardBeenBroken = sourceRoundData.cardBeenBroken;
            destinationRoundData.trickNumber = sourceRoundData.trickNumber;
            // Clearing first makes this a full replacement instead of a merge.
            destinationRoundData.numberOfWonTricks.Clear ();
            destinationRoundData.playersBids.Clear ();
            destinationRoundData.TrickHistory.Clear ();
            foreach (KeyValuePair<TrickPlayer, Bid> entry in sourceRoundData.playersBids) {
                TrickPlayer newPlayer = destinationCardGame.Players [entry.Key.GetIndex ()];
                destinationRoundData.playersBids.Add (destinationCardGame.GetPlayerAtIndex(entry.Key.GetIndex()), entry.Value);
            }
            foreach (KeyValuePair<TrickPlayer, int> entry in sourceRoundData.numberOfWonTricks) {
                destinationRoundData.numberOfWonTricks.Add (destinationCardGame.GetPlayerAtIndex (entry.Key.GetIndex ()), entry.Value);
            }
            for (int i = 0; i < sourceRoundData.TrickHistory.Count; ++i) {
                destinationRoundData.TrickHistory.Add (new Dictionary<TrickPlayer, Card> (4));
                foreach(KeyValuePair<TrickPlayer, Card> entry in sourceRoundData.TrickHistory[i]) {
                    destinationRoundData.TrickHistory[i].Add (destinationCardGame.GetPlayerAtIndex(entry.Key.GetIndex()), entry.Value);
                }
            }
        }
    }
}
