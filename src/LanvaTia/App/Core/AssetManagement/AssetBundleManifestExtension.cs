/*
 * Splits the bundle names listed in an AssetBundleManifest into built-in ones, whose names start
 * with "builtin_", and all others, treated as remote; the two lists together hold every name
 * exactly once. Names containing a dot anywhere count as variant bundles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.Core.AssetManagement
{
    public static class AssetBundleManifestExtension
    {
        private const string ASSET_BUNDLE_BUILT_IN_PREFIX = "builtin_";
        private const string DOT = ".";

        public static List<string> GetBuiltinAssetBundleNames(this AssetBundleManifest manifest)
        {
            List<string> result = new List<string>();

            string[] arrBundles = manifest.GetAllAssetBundles();
            foreach (string bundle in arrBundles) {
                if (bundle.IsBuiltinAssetBundle()) {
                    result.Add(bundle);
                }
            }

            return result;
        }

        public static List<string> GetRemoteAssetBundleNames(this AssetBundleManifest manifest)
        {
            List<string> result = new List<string>();

            string[] arrBundles = manifest.GetAllAssetBundles();
            foreach (string bundle in arrBundles) {
                if (!bundle.IsBuiltinAssetBundle()) {
                    result.Add(bundle);
                }
            }

            return result;
        }

        /// <summary>
        /// Only a leading prefix counts: "builtin_ui" is built-in while "ui_builtin" is remote.
        /// </summary>
        public static bool IsBuiltinAssetBundle(this string bundleName)
        {
            return bundleName.StartsWith(ASSET_BUNDLE_BUILT_IN_PREFIX);
        }

        /// <summary>
        /// A dot anywhere qualifies, so "ui.hd" is a variant bundle, as is any name with more than
        /// one dot.
        /// </summary>
        public static bool IsVariantAssetBundle(this string bundleName)
        {
            return bundleName.Contains(DOT);
        }
    }
}
