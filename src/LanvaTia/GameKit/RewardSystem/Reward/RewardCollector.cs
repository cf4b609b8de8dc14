/*
 * Stores reward bundles by id and looks them up. Bundles come in one at a time, as a list keyed by
 * each bundle's BundleId, or as a dictionary that replaces everything stored.
 */
using System.Collections.Generic;
using LanvaTia.GameKit.RewardSystem.Reward;
using TinyJSON;
using UnityEngine;

namespace LanvaTia.GameKit.RewardSystem.Reward
{
    public class RewardCollector
    {
        /// <summary>
        /// TinyJSON's Include attribute makes this private map part of the serialized data.
        /// </summary>
        [Include]
        Dictionary<string, RewardBundle> collector = new Dictionary<string, RewardBundle>();
        
        public RewardCollector(){}


        public void AddBundle(string bundleId, RewardBundle bundle)
        {
            // Assigning through the indexer overwrites any bundle already stored under this id, so
            // the last one added wins.
            collector[bundleId] = bundle;
        }

        public void AddBundles(List<RewardBundle> bundle)
        {
            foreach(RewardBundle _bundle in bundle)
            {
                AddBundle(_bundle.BundleId, _bundle);
            }
        }

        public void AddBundleCollection(Dictionary<string, RewardBundle> collection)
        {
            // Copies the given dictionary and drops all earlier bundles; later changes to the
            // caller's dictionary do not reach this one.
            collector = new Dictionary<string, RewardBundle>(collection);
        }

        public RewardBundle[] Bundles
        {
            get
            {
                RewardBundle[] ret = new RewardBundle[collector.Values.Count];
                collector.Values.CopyTo(ret, 0);
                return ret;
            }
        }


        public RewardBundle GetBundle(string bundleId)
        {
            // Null, empty and unknown ids all give null rather than throwing.
            if(string.IsNullOrEmpty(bundleId)) return null;

            if(collector.ContainsKey(bundleId) == true)
            {
                return collector[bundleId];
            }
            return null;
        }
    }




}
