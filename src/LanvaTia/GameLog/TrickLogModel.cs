/*
 * Logs one trick: which player index led it, which index won it, and the card each player index
 * played. It formats all of this as text for RoundLogModel.PrintLogTrick.
 */
using LanvaTia.CardEngine;
using System.Collections.Generic;

namespace LanvaTia.GameLog
{
    public class TrickLogModel
    {
        private int _indexLeadTrick;
        private int _indexWonTrick;
        private Dictionary<int, Card> _listCardPlay = new Dictionary<int, Card>(4);
        
        public int IndexLeadTrick
        {
            get { return _indexLeadTrick; }
            set { _indexLeadTrick = value; }
        }
        public int IndexWonTrick
        {
            get { return _indexWonTrick; }
            set { _indexWonTrick = value; }

        }

        public TrickLogModel()
        {
            // -1 marks that no lead or winner has been set yet, and PrintLog shows it as it is.
            _indexLeadTrick = -1;
            _indexWonTrick = -1;
        }

        public void LogCardPlay(int indexPlayer, Card card)
        {
            // A new Card is built from the rank, suit and id instead of storing the passed card; a
            // second play by the same index replaces the first.
            Card temp = new Card(card.Rank, card.Suit, card.UniqueID);
            if (_listCardPlay.ContainsKey(indexPlayer))
                _listCardPlay[indexPlayer] = temp;
            else
                _listCardPlay.Add(indexPlayer, temp);
        }


        public string PrintLog()
        {
            string rs = "Lead Trick : " + _indexLeadTrick
                + "\nWon Trick : " + _indexWonTrick + "\n";
           
            foreach (var item in _listCardPlay)
            {
                rs = rs + " - Index " + item.Key + " Play "
                    + item.Value.ToString() + "\n";
            }
            return rs;
        }

    }
}
