/*
 * Dependency node that reports its progress and a weight, which HiveManager combines into overall
 * progress; the weight is 1 unless overridden.
 */
using UnityEngine;
using Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue;


namespace Jalnodor.Libraries.DarkMatter.Nucleus.Hive
{
    public abstract class HiveDrone : DependencyNode
    {
        public virtual float processWeight
        {
            get { return 1f; }
        }


        public abstract float processProgress
        {
            get;
        }
    }
}
