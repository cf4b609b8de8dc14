using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.AssetManagement {
    using UnityEngine;

    /// <summary>
    /// Serializable so Unity can store the list of these inside the AssetConfig asset.
    /// </summary>
    [System.Serializable]
    public class BundleVersion {
        public string bundleName;
        public int version;

        public BundleVersion(string bundle, int ver) {
            bundleName = bundle;
            version = ver;
        }
    }

    /// <summary>
    /// This class defines asset bundle configuration.
    /// One configuration file defines assetbundle communication protocol and business logic rule.
    /// If modified, it must be the same setting on Server and Client.
    /// </summary>
	[CreateAssetMenu(fileName = "AssetConfig", menuName = "Configuration/AssetConfig")]
	public class AssetConfig : ScriptableObject
	{
		[SerializeField]
		public int BundleManifestVersion;

        [SerializeField]
        private List<string> m_LocalBundles = new List<string>();

        /// <summary>
        /// Path relative to the Unity project folder.
        /// </summary>
        [SerializeField]
        public string LocalBundlesOutputLocation = "Assets/StreamingAssets";

        /// <summary>
        /// Define a folder name of the downloaded assetbundle in data folder.
        /// To sum up:
        /// If "output", the files will be stored in "Environment.Current.ApplicationPath/data/output/".
        /// If "output/subOutput", the files will be stored in "Environment.Current.ApplicationPath/data/output/subOutput/".
        /// </summary>
        [SerializeField]
        public string DownloadedBundlesOutputLocation = "output";

        /// <summary>
        /// The list of bundle version.
        /// </summary>
        [SerializeField]
		private List<BundleVersion> m_BundleVersions = new List<BundleVersion>();

        /// <summary>
        /// Assigning replaces the serialized list itself. Later edits to the old list are no longer
        /// saved with the asset.
        /// </summary>
        public List<string> LocalBundles
        {
            get { return m_LocalBundles; }
            set { m_LocalBundles = value; }
        }

        public List<BundleVersion> BundleVersions
        {
            get { return m_BundleVersions; }
            set { m_BundleVersions = value; }
        }
    }
}
