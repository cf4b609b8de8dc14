/*
 * A mutable three-value container: the constructor sets the public fields, and callers can
 * reassign them afterwards.
 */
using System;

namespace LanvaTia.Utilities
{
    public class Tuple<TOne, TTwo, TThree>
    {
        public TOne first;
        public TTwo second;
        public TThree third;

        public Tuple(TOne first, TTwo second, TThree third)
        {
            this.first  = first;
            this.second = second;
            this.third  = third;
        }
    }
}
