/*
 * Holds the star map settings read as global data. There is one ordered list of constellations,
 * and each has an asset name, reward bundles per star index and extra nodes to insert. It also
 * offers a lookup by id.
 */
using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit;

namespace LanvaTia.GameKit.StarMap
{
    [Manifest]
    [DontSave]
    public class StarMapConfig : IGlobalData
    {
        public List<Constellation> constellations;

        public Constellation Constellation(string id)
        {
            // Returns the first constellation whose id compares equal, or null when none matches.
            // This comparison is culture-sensitive, unlike the ordinal lookups in StarMapSystem.
            return constellations.Find(c => string.Compare(c.id, id) == 0);
        }
    }

    [Serializable]
    public class Constellation
    {
        [ManifestId]
        public string id;

        [ManifestId]
        public string name;

        [ManifestResource("Hearts/Assets/StarMap/StarMap_Normal/Constellations", "asset")]
        public string asset;

        // Define rewards
        public List<Reward> rewards;
        public List<Dynamic> dynamics;

        public class Reward
        {
            /// <summary>
            /// star is a node index after GenNode has inserted the dynamic nodes, so inserted nodes
            /// count toward it.
            /// </summary>
            [ManifestId] public int star;
            public bool silentReward = false;

            [ManifestReferenceId(
                new string[]
                {
                    "GameRewardConfig",
                    "bundles",
                    "bundleId"
                })]
            public List<string> rewardIds;
        }

        public class Dynamic
        {
            /// <summary>
            /// index is the asset node after which number extra nodes are spaced evenly toward the
            /// following asset node.
            /// </summary>
            [ManifestId] public int index;
            [ManifestId] public int number;
        }
    }
}
