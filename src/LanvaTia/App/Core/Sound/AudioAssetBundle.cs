/*
 * Loads AudioClips by name from a single AssetBundle and caches each successful load in a
 * dictionary, so later requests for the same name skip the bundle lookup.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class AudioAssetBundle
	{
		private Dictionary<string, AudioClip> _loadedClips;
		private AssetBundle _assetBundle;
		public AudioAssetBundle(AssetBundle assetBundle)
		{
			_assetBundle = assetBundle;
			_loadedClips = new Dictionary<string, AudioClip>();

			if (_assetBundle == null)
			{
				throw new Exception("Asset bundle must be not null!");
			}
		}

		public AudioClip GetAudioClip(string audioName)
		{
			if (_loadedClips.ContainsKey(audioName))
				return _loadedClips[audioName];

			var clip = _assetBundle.LoadAsset<AudioClip>(audioName);
            // A null result is not cached, so a name missing from the bundle is looked up again on
            // every call and keeps returning null.
            if (clip != null)
            {
                _loadedClips.Add(audioName, clip);
                return clip;
            }
            return null;
		}
	}
}
