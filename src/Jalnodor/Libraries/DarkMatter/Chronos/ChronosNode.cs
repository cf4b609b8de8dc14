/*
 * Runs as a boot node ordered after GameServiceNode and fills ChronosManager's name-to-window
 * table from the Manifest singleton. It reports progress 0 while it runs and 1 after a one-frame
 * yield.
 */
using System;
using System.Collections;
using UnityEngine;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;

namespace Jalnodor.Libraries.DarkMatter.Chronos
{
    /// <summary>
    /// Boot step that loads ChronosManager's time windows once the manifest is in.
    /// </summary>
    [CreateAssetMenu(fileName = "Chronos", menuName = "Managers/Chronos")]
    public class ChronosNode : HiveDrone
    {
        [NonSerialized]
        private float m_Progress;

        public override float processProgress
        {
            get { return m_Progress; }
        }

        public override Type[] typeDependencies
        {
            get { return new Type[] { typeof(GameServiceNode) }; }
        }

        public override IEnumerator ProcessNode(bool isRetrying)
        {
            m_Progress = 0f;
            // Initialize swaps in a new table each time, so a retried node rebuilds it and does
            // not stack old entries.
            ChronosManager.Initialize(Manifest.Instance);
            yield return null;
            m_Progress = 1f;
        }
    }
}
