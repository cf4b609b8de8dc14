/*
 * Records one round for the log: a list of per-trick logs, each player's score, and each player's
 * hand before and after the card pass, and turns each of these into a block of text. Tricks are
 * added through CreateNewTrick, or lazily the first time CurTrick is read. The per-player entries
 * are keyed by TrickPlayer, so calling an Add method again for the same player replaces the
 * earlier entry. The Print methods only read the stored data and can be called in any order.
 */
using System;
using System.Collections.Generic;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.GameLog
{
     public class RoundLogModel
    {
        /// <summary>
        /// Trick currently being filled; once set it is always the last entry of _listTrick,
        /// because CreateNewTrick changes both together.
        /// </summary>
        private TrickLogModel _curTrick;
        private List<TrickLogModel> _listTrick = new List<TrickLogModel>();

        private Dictionary<TrickPlayer, int> _listScore = new Dictionary<TrickPlayer, int>();

        private Dictionary<TrickPlayer, Hand> _listBeforePassHand = new Dictionary<TrickPlayer, Hand>();
        private Dictionary<TrickPlayer, Hand> _listAfterPassHand = new Dictionary<TrickPlayer, Hand>();

        public TrickLogModel CurTrick
        {
            get
            {
                // The first read creates and registers a trick, so callers never get null back.
                if (_curTrick == null)
                    CreateNewTrick();
                return _curTrick;
            }
        }

        public RoundLogModel()
        {

        }

        public void CreateNewTrick()
        {
            // Setting the current trick and appending it in one step keeps the list in creation
            // order, which PrintLogTrick uses as the trick number.
            _curTrick = new TrickLogModel();
            _listTrick.Add(_curTrick);
        }

        public void AddScore(TrickPlayer player, int score)
        {
            // Only the last score given for a player is kept.
            if (_listScore.ContainsKey(player))
                _listScore[player] = score;
            else
                _listScore.Add(player, score);
        }

        public void AddHandBeforePass(TrickPlayer player, Hand hand)
        {
            // The cards are copied into a new Hand instead of storing the caller's Hand object.
            Hand temp = new Hand();
            temp.GetCards().AddRange(hand.GetCards());
            if (_listBeforePassHand.ContainsKey(player))
                _listBeforePassHand[player] = temp;
            else
                _listBeforePassHand.Add(player, temp);
        }

        public void AddHandAfterPass(TrickPlayer player, Hand hand)
        {
            Hand temp = new Hand();
            temp.GetCards().AddRange(hand.GetCards());
            if (_listAfterPassHand.ContainsKey(player))
                _listAfterPassHand[player] = temp;
            else
                _listAfterPassHand.Add(player, temp);
        }

        public string PrintLogPlayerHandBeforePass()
        {
            string rs = " ---- Player Hand Before Pass ----\n";
         
            // Each player gets a header line with its index and then one line of cards, each card
            // followed by " - ".
            foreach (var item in _listBeforePassHand)
            {
                rs += "Index " + item.Key.GetIndex() + " have :\n+ ";
                foreach (Card card in item.Value.GetCards())
                {
                    rs = rs + card.ToString() + " - ";
                }

                    rs += "\n";
            }
            return rs;
        }

        public string PrintLogPlayerHandAfterPass()
        {
            string rs = " ---- Player Hand After Pass ----\n";

            foreach (var item in _listAfterPassHand)
            {
                rs += "Index " + item.Key.GetIndex() + " have :\n+ ";
                foreach (Card card in item.Value.GetCards())
                {
                    rs = rs + card.ToString() + " - ";
                }
                rs += "\n";
            }
            return rs;
        }

        public string PrintLogPlayerScore()
        {
            string rs = " ---- Player Score ----\n";

            foreach (var item in _listScore)
            {
                rs +=  "Index " + item.Key.GetIndex() + " have score : "
                    + item.Value + "\n";
            }
            return rs;
        }

        public string PrintLogTrick()
        {
            string rs = " ---- Log Trick ----\n";

            for (int i = 0; i < _listTrick.Count; i++)
            {
                // Tricks are numbered from 0 in creation order, and each number is followed by
                // that trick's own PrintLog text.
                rs += "- Trick " + i + "\n";
                rs = rs + _listTrick[i].PrintLog() + "\n";
            }
            return rs;
        }


    }
}
