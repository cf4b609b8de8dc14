/*
 * Timings and offset ranges for the shuffle-and-deal animation at one game speed; SpeedConfig
 * holds one per speed.
 */
using UnityEngine;
using Hearts.ScriptUtils;

namespace Hearts.Config
{
    public class CardShuffleAnimConfig
    {
        public int numCardGroup;
        public FloatRange yOffsetRange;
        public FloatRange rotationOffsetRange;

        public float waitBetweenState;

        //Show it
        public float showTime;
        public float showOffsetY;

        //Separate it
        public float separateTime;
        public float separateDistance;

        //Shuffle each card
        public float shuffleEachCardTime;

        //Distribute cards
        public float dealCardMoveTime;
        public float dealCardDelayEachCard;

        //Move it back
        public float cardOutOfScreenMoveTime;
    }
}
