using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.AI
{
    /// <summary>
    /// One point of the search tree: the card played to reach each child, how many simulated rounds
    /// passed through this node, and the placings each seat finished those rounds with.
    /// </summary>
    public class Node
    {
        public Dictionary<Card, Node> childNodes = new Dictionary<Card, Node>();
        public int visits;
        public Reward reward = new Reward();

        public bool Contains(Card card)
        {
            return childNodes.ContainsKey(card);
        }

        public Node AddNode(Card card)
        {
            Node node = new Node();
            childNodes.Add(card, node);
            return node;
        }

        public Node Child(Card card)
        {
            return childNodes[card];
        }

        /// <summary>
        /// Placings of a simulated round, by seat: index 0 is first place.
        /// </summary>
        public void AddVisit(int[] placings)
        {
            visits++;
            for (int seat = 0; seat < placings.Length; seat++)
            {
                reward.Add(seat, placings[seat]);
            }
        }

        /// <summary>
        /// How often each seat finished first to fourth.
        /// </summary>
        public class Reward
        {
            private Dictionary<int, Placing> m_Seats = new Dictionary<int, Placing>(4);

            public void Add(int seat, int placing)
            {
                Placing sum = Sumary(seat);
                switch (placing)
                {
                    case 0: sum.nFirst++; break;
                    case 1: sum.nSecond++; break;
                    case 2: sum.nThird++; break;
                    default: sum.nFourth++; break;
                }
            }

            public Placing Sumary(int seat)
            {
                Placing sum;
                if (!m_Seats.TryGetValue(seat, out sum))
                {
                    sum = new Placing();
                    m_Seats.Add(seat, sum);
                }
                return sum;
            }

            public string InfoAt(int seat)
            {
                Placing sum = Sumary(seat);
                return string.Format("1st {0} - 2nd {1} - 3rd {2} - 4th {3}", sum.nFirst, sum.nSecond, sum.nThird, sum.nFourth);
            }
        }

        public class Placing
        {
            public int nFirst;
            public int nSecond;
            public int nThird;
            public int nFourth;
        }
    }
}
