/*
 * A single card-play animation time, kept per game speed in SpeedConfig.
 */
using System;

namespace Hearts.Config
{
    [Serializable]
    public class CardPlayAnimConfig
    {
        public float time;
    }
}
