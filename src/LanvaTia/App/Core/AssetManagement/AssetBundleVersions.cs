/*
 * Plain data holders for asset bundle bookkeeping: version and current-variant maps keyed by
 * bundle name, and the per-bundle download state that AssetManager updates as each request
 * finishes.
 */
using System.Collections.Generic;
using UnityEngine;

using LanvaTia.App.AssetManagement;

namespace LanvaTia.App.Core.AssetManagement
{
    public class AssetBundleVersions
    {
        public Dictionary<string, int> versions = new Dictionary<string, int>();
        public Dictionary<string, string> currentVariants = new Dictionary<string, string>();
    }

    public class DownloadingAssetBundle
    {
        public string bundleName;
        /// <summary>
        /// Both flags start false; hasDone means a response arrived, and isSuccess means it
        /// succeeded.
        /// </summary>
        public bool hasDone;
        public bool isSuccess;

        public DownloadingAssetBundle(string bundleName)
        {
            this.bundleName = bundleName;

            hasDone = false;
            isSuccess = false;
        }
    }
}
