/*
 * Global settings for the asset loaders: the bundle root URL, which is formatted through
 * AppConfig, and the active variant names handed to AssetManager.SetupConfig.
 */
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;
using UnityEngine;

namespace LanvaTia.App.Core.Data
{
    [Manifest]
    [DontSave]
    public class AssetManagementData : IGlobalData
    {
        [ManifestDescription(tooltip = "Root url to download asset bundles from.")]
        public string url;
        public List<string> activeVariants = new List<string>();
        public bool forceVariantSwap = true;
    }
}
