/*
 * Describes one bid as a set of flags plus a trick count and an optional suit, with a factory for
 * each common kind and a bracketed text form. Several flags can be set on one bid; nothing here
 * keeps them mutually exclusive. Each factory sets only its own fields, leaving the rest at their
 * defaults.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class Bid
    {
        public bool blindNil = false;
        public bool nil = false;
        public bool tricks = false;
        public int numberOfTricks = 0;
        public bool pass = false;
        public Suit suit;
        public bool alone = false;

        /// <summary>
        /// Lists each set part in a fixed order (alone, blindNil, nil, tricks, pass, suit) joined
        /// by " | " inside brackets. For example, SuitLoneBid gives "[alone | " followed by the
        /// suit name and "]", TricksBid(4) gives "[tricks(4)]", and a bid with nothing set gives
        /// "[]".
        /// </summary>
        public override string ToString()
        {
            string bidString = string.Empty;
            bidString += "[";
            List<string> tempStrings = new List<string>();
            if (this.alone)
            {
                tempStrings.Add("alone");
            }
            if (this.blindNil)
            {
                tempStrings.Add("blindNil");
            }
            if (this.nil)
            {
                tempStrings.Add("nil");
            }   
            if (this.tricks)
            {
                tempStrings.Add("tricks(" + this.numberOfTricks + ")");
            }
            if (this.pass)
            {
                tempStrings.Add("pass");
            }
            // suit is the only reference field, so it alone is null-checked; a bid without a suit
            // just leaves it out of the text.
            if (this.suit != null)
            {
                tempStrings.Add(this.suit.name);
            }
            bidString += string.Join(" | ", tempStrings.ToArray());
            bidString += "]";
            return bidString;
        }

        public static Bid BlindNilBid()
        {
            return new Bid() { blindNil = true };
        }

        public static Bid NilBid()
        {
            return new Bid() { nil = true };
        }

        public static Bid TricksBid(int numberOfTricks)
        {
            return new Bid() { tricks = true, numberOfTricks = numberOfTricks };
        }

        public static Bid PassBid()
        {
            return new Bid() { pass = true };
        }

        public static Bid SuitBid(Suit suit)
        {
            return new Bid() { suit = suit };
        }

        /// <summary>
        /// Same as SuitBid but with alone also set.
        /// </summary>
        public static Bid SuitLoneBid(Suit suit)
        {
            return new Bid() { suit = suit, alone = true };
        }
    }
}
