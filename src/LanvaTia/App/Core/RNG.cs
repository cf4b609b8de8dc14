/*
 * Returns integers from one lazily created, shared System.Random, with min inclusive and max
 * exclusive.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
    public class RNG 
    {
        static System.Random m_Random = null;

        public static int Range(int min, int max)
        {
            if(m_Random == null)
                m_Random = new System.Random();
            return m_Random.Next(min, max);
        }
    }
}
