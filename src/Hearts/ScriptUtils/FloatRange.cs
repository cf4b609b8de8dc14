using System;

namespace Hearts.ScriptUtils
{
    /// <summary>
    /// A min - max pair read from the manifest; Random() draws a value between them.
    /// </summary>
    [Serializable]
    public class FloatRange
    {
        public float min;
        public float max;

        public float Random()
        {
            return UnityEngine.Random.Range(min, max);
        }
    }
}
