/*
 * Float range for AI think time, one per game speed in SpeedConfig.
 */
using UnityEngine;
using System;
using Hearts.ScriptUtils;

namespace Hearts.Config
{
    [System.Serializable]
    public class AIThinkTimeConfig
    {
        public FloatRange time;
    }
}
