using System;

namespace Hearts.Config
{
    [Serializable]
    public class TrickWonAnimConfig
    {
        public float delay;         //Time after waiting for the sound is completed.
        public float collectCard;   //When the player waited the fourth card and pressed collect card button. Time to shrink/move and collect everything together.
        public float moveToSeat;    //Time after shrinking the card, moving cards towards the player's seat.
    }
}
