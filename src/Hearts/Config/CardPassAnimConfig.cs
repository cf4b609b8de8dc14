using System;
using Hearts.ScriptUtils;

namespace Hearts.Config
{
    [Serializable]
    public class CardPassAnimConfig
    {
        /// <summary>
        /// Duration of each card's move during passing.
        /// </summary>
        public float time;
        public FloatRange delay; //Min - Max delay between each move. It's random.
        public float rotationTime;
        public FloatRange rotation; //Min - Max amount of rotation. It's random.
    }
}
