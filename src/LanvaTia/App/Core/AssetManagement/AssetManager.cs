/*
 * Loads and updates Unity AssetBundles from three places: StreamingAssets/AssetBundles inside the
 * build, the "Downloaded Content" folder under persistentDataPath, and a server reached by
 * appending bundle names to the URL given to SetupConfig. Bundles whose names start with
 * "builtin_" go into a built-in list and all others into the downloadable list, and variant
 * bundles are loaded only when they match an active variant. A server update fetches
 * "bundle_manifest", compares hashes with the local manifest, downloads changed bundles in
 * parallel into a temporary folder and moves them into place only when every download succeeded.
 * Results and progress go out through events, and SetupConfig should run before anything that
 * builds URLs or checks variants.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using LanvaTia.WebRequest;

namespace LanvaTia.App.Core.AssetManagement
{
    public class AssetManager : AbstractGameSystem
    {
        public enum AssetDownloadLocation
        {
            Scene,
            Local,
            Server
        }

        public enum AssetLoadPriority
        {
            Local,
            Streaming
        }

        /// <summary>
        /// isNewAssetBundle is true once bundle downloads were attempted, and false when the
        /// manifest request failed or nothing needed updating.
        /// </summary>
        public delegate void EventLoadFromServerDone(bool isSuccess, bool isNewAssetBundle);
        public event EventLoadFromServerDone OnLoadFromServerDone;

        public delegate void EventLoadFromLocalDone(bool isSuccess);
        public event EventLoadFromLocalDone OnLoadFromLocalDone;

        public delegate void EventLoadBuiltInDone();
        public event EventLoadBuiltInDone OnLoadBuiltInDone;

        public delegate void EventUpdateProgress(float progress);
        /// <summary>
        /// Download progress runs from 0 to 1, with the manifest worth 0.3 and the bundles 0.7; see
        /// UpdateDownloadingProgress.
        /// </summary>
        public event EventUpdateProgress OnDownloadProgress;

        /// <summary>
        /// Local progress is the share of expected bundles loaded so far, sent by the async local
        /// load only.
        /// </summary>
        public event EventUpdateProgress OnLoadLocalProgress;

        public delegate void EventUnloadAssetBundle();
        public event EventUnloadAssetBundle OnUnloadAssetBundle;

        /// <summary>
        /// The manifest bundle has the same name on the server, in the temporary folder and in the
        /// downloaded folder, so moving the temporary folder's files also replaces the local
        /// manifest file.
        /// </summary>
        const string ASSET_BUNDLE_MANIFEST_NAME = "bundle_manifest";
        const string ASSET_BUNDLE_DIRECTORY_NAME = "Downloaded Content";
        const string ASSET_BUNDLE_DIRECTORY_TEMP_NAME = "Downloaded Content Temp";
        const string ASSET_BUNDLE_STREAMING_DIRECTORY_NAME = "AssetBundles";
        const string EDITOR_PERSISTENT_DATA_PATH = "Assets/../Export";
        const float DOWNLOAD_MANIFEST_WEIGHT = 0.3f;
        const float DOWNLOAD_ASSET_BUNDLE_WEIGHT = 0.7f;

        string _downloadUrl;
        string[] _activeVariants;
        /// <summary>
        /// Manifest read from the downloaded folder; server updates are compared against it, and it
        /// keeps its previous value when the file is missing.
        /// </summary>
        AssetBundleManifest _localManifest;
        /// <summary>
        /// Manifest that lists the built-in bundles; it is either the local manifest or the one
        /// shipped in StreamingAssets.
        /// </summary>
        AssetBundleManifest _builtInManifest;
        List<AssetBundle> _loadedAssetBundles = new List<AssetBundle>();
        List<AssetBundle> _loadedBuiltInAssetBundles = new List<AssetBundle>();
        /// <summary>
        /// Replaced by every successful manifest check and kept between retries, which consult its
        /// per-bundle flags.
        /// </summary>
        List<DownloadingAssetBundle> _downloadingBundles = new List<DownloadingAssetBundle>();
        /// <summary>
        /// 0 until the server manifest has been read, then 1.
        /// </summary>
        float _updateManifestProgress;

        public void SetupConfig(string downloadUrl, string[] activeVariants)
        {
            _downloadUrl = downloadUrl;
            _activeVariants = activeVariants;
        }

        public IEnumerator LoadBuiltInAssetBundles(AssetLoadPriority priority)
        {
            // With Local priority the downloaded manifest is tried first and is used for built-in
            // bundles if it lists any; otherwise, or with Streaming priority, the manifest shipped
            // in StreamingAssets is used. LoadLocalBundleManifest also refreshes _localManifest as
            // a side effect.
            if (priority == AssetLoadPriority.Local)
            {
                LoadLocalBundleManifest();
                _builtInManifest = _localManifest;
                if (_builtInManifest == null || _builtInManifest.GetBuiltinAssetBundleNames().Count == 0)
                {
                    yield return LoadBuiltInBundleManifest();
                }
            }
            else
            {
                yield return LoadBuiltInBundleManifest();
            }
            yield return _LoadBuiltinAssetBundles(priority);
            // Raised after every built-in bundle has been attempted; bundles that failed to load
            // are simply absent from the built-in list.
            if (OnLoadBuiltInDone != null)
            {
                OnLoadBuiltInDone.Invoke();
            }
        }

        // load build in asset bundles and their dependencies
        IEnumerator _LoadBuiltinAssetBundles(AssetLoadPriority priority = AssetLoadPriority.Local)
        {
            foreach (string bundleName in _builtInManifest.GetBuiltinAssetBundleNames())
            {
                if (priority == AssetLoadPriority.Local)
                {
                    string filePath = GetBundlePath(bundleName);
                    if (System.IO.File.Exists(filePath))
                    {
                        // Always load from local over the built-in
                        CheckAndUnloadExistingBuiltinBundle(bundleName);
                        // The previously loaded copy is released before the new load; a load that
                        // returns null leaves the bundle out of the built-in list.
                        AssetBundle loadedBundle = LoadAssetBundle(bundleName);
                        if (loadedBundle != null)
                        {
                            _loadedBuiltInAssetBundles.Add(loadedBundle);
                        }
                    }
                    else
                    {
                        yield return LoadBundleFromStreaming(bundleName);
                    }
                }
                else
                {
                    yield return LoadBundleFromStreaming(bundleName);
                }
            }
        }

        public IEnumerator LoadBundleFromStreaming(string bundleName)
        {
            string relativePath = string.Format("{0}/{1}", ASSET_BUNDLE_STREAMING_DIRECTORY_NAME, bundleName);
            string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, relativePath);
            AssetBundle bundle = null;

            // On platforms where streamingAssetsPath is a URL, as on Android where it points
            // inside the APK, the file APIs cannot open it, so the bytes are fetched with WWW and
            // loaded from memory.
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                // The old copy is unloaded only after the download finishes, so it stays usable
                // while the request is pending, and before the new load, so the two copies never
                // exist together.
                CheckAndUnloadExistingBuiltinBundle(bundleName);
                bundle = AssetBundle.LoadFromMemory(www.bytes);
            }
            else
            {
                CheckAndUnloadExistingBuiltinBundle(bundleName);
                bundle = AssetBundle.LoadFromFile(filePath);
            }

            if (bundle != null)
            {
                _loadedBuiltInAssetBundles.Add(bundle);
            }
        }

        public IEnumerator LoadBuiltInBundleManifest()
        {
            string relativePath = string.Format("{0}/{1}", ASSET_BUNDLE_STREAMING_DIRECTORY_NAME, ASSET_BUNDLE_MANIFEST_NAME);
            string filePath = System.IO.Path.Combine(Application.streamingAssetsPath, relativePath);
            AssetBundle bundle = null;

            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                bundle = AssetBundle.LoadFromMemory(www.bytes);
            }
            else
            {
                bundle = AssetBundle.LoadFromFile(filePath);
            }

            if (bundle != null)
            {
                // Unload(false) frees the manifest bundle while keeping the loaded
                // AssetBundleManifest object usable.
                _builtInManifest = bundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                bundle.Unload(false);
            }
        }

        public IEnumerator ReloadBuitinAssetBundles()
        {
            // Uses the default Local priority and whatever _builtInManifest already holds, without
            // reading any manifest again.
            yield return _LoadBuiltinAssetBundles();
        }


        // Check and unload existing built in asset bundles
        void CheckAndUnloadExistingBuiltinBundle(string bundleName)
        {
            foreach (AssetBundle bundle in _loadedBuiltInAssetBundles)
            {
                if (bundle.name.Equals(bundleName))
                {
                    // Stops after the first match: continuing a foreach over the list after Remove
                    // would throw.
                    _loadedBuiltInAssetBundles.Remove(bundle);
                    bundle.Unload(false);
                    break;
                }
            }
        }

        public IEnumerator LoadAssetFromLocal(bool isAsync = false)
        {
            LoadLocalBundleManifest();

            // Failures are reported through OnLoadFromLocalDone(false) and the coroutine ends with
            // nothing loaded.
            if (_localManifest == null)
            {
                OnLoadFromLocalCallback(false);
                yield break;
            }

            // Every expected bundle file must exist before any is loaded, so a partial download
            // folder fails as a whole.
            if (!CheckLocalBundlelVaidPaths())
            {
                OnLoadFromLocalCallback(false);
                yield break;
            }

            if (isAsync)
            {
                yield return LoadLocalAssetBundlesAsync();
                OnLoadFromLocalCallback(true);
            }
            else
            {
                LoadLocalAssetBundles();
                OnLoadFromLocalCallback(true);
            }
        }

        public void LoadLocalBundleManifest()
        {
            // When the manifest file is absent, _localManifest keeps its previous value, which is
            // null before any successful read.
            AssetBundle manifestBundle = LoadAssetBundle(ASSET_BUNDLE_MANIFEST_NAME);
            if (manifestBundle != null)
            {
                _localManifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                manifestBundle.Unload(false);
            }
        }

        bool CheckLocalBundlelVaidPaths()
        {
            // Expected files are the non-built-in bundles of the local manifest, with variant
            // bundles limited to the active variants.
            var localBundleNames = GetBundleNamesFromLocalManifest();
            foreach (string bundleName in localBundleNames)
            {
                string filePath = GetBundlePath(bundleName);
                if (!File.Exists(filePath))
                {
                    return false;
                }
            }
            return true;
        }

        void LoadLocalAssetBundles()
        {
            List<string> localBundleNames = GetBundleNamesFromLocalManifest();

            foreach (string bundleName in localBundleNames)
            {
                // Missing files give null and are skipped rather than failing the load.
                AssetBundle loadedBundle = LoadAssetBundle(bundleName);
                if (loadedBundle != null)
                {
                    _loadedAssetBundles.Add(loadedBundle);
                }
            }
        }

        IEnumerator LoadLocalAssetBundlesAsync()
        {
            List<string> bundleNames = GetBundleNamesFromLocalManifest();

            foreach (string bundleName in bundleNames)
            {
                string filePath = GetBundlePath(bundleName);
                if (File.Exists(filePath))
                {
                    AssetBundleCreateRequest bundleLoadRequest = AssetBundle.LoadFromFileAsync(filePath);
                    yield return bundleLoadRequest;

                    if (bundleLoadRequest != null && bundleLoadRequest.assetBundle != null)
                    {
                        _loadedAssetBundles.Add(bundleLoadRequest.assetBundle);
                        // The numerator counts everything in _loadedAssetBundles, including
                        // bundles loaded earlier. Example: loading 4 expected bundles into an
                        // empty list reports 0.25, 0.5, 0.75 and 1; a skipped missing file leaves
                        // the last value below 1.
                        float progress = (float)_loadedAssetBundles.Count / (float)bundleNames.Count;

                        if (OnLoadLocalProgress != null)
                        {
                            OnLoadLocalProgress.Invoke(progress);
                        }
                    }
                }
            }
        }

        public void CheckAndUpdateFromServer()
        {
            // Progress starts over for each check.
            _updateManifestProgress = 0;

            string bundleUrl = GetBundleUrl(ASSET_BUNDLE_MANIFEST_NAME);
            HttpRequestHelper.GetBytes(bundleUrl, null, response =>
            {
                if (response.success)
                {
                    // Save manifest bundle to Temporary folder
                    SaveAssetBundleTemporary(ASSET_BUNDLE_MANIFEST_NAME, response.bytes);

                    // Because the manifest is saved before the bundles, it moves into the
                    // downloaded folder only together with them, in ReplaceNewAssetBundles.
                    AssetBundle newManifestBundle = AssetBundle.LoadFromMemory(response.bytes);
                    AssetBundleManifest newManifest = newManifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");

                    _downloadingBundles = GetUpdateBundleNames(newManifest);
                    // Unload(true) also destroys newManifest; only the computed list is kept.
                    newManifestBundle.Unload(true);
                    _updateManifestProgress = 1;
                    UpdateDownloadingProgress();

                    // When nothing needs downloading, the check counts as a success with no new
                    // bundles. The temporary folder and the new manifest saved in it are deleted,
                    // so the local manifest file stays as it was.
                    if (_downloadingBundles.Count == 0)
                    {
                        OnLoadFromServerCallback(true, false);
                        System.IO.Directory.Delete(GetTemporaryDirectoryPath(), true);
                    }
                    else
                    {
                        DownloadUpdateAssetBundle();
                    }
                }
                else
                {
                    // A failed manifest request leaves _downloadingBundles from the previous check
                    // unchanged.
                    OnLoadFromServerCallback(false, false);
                }
            });
        }

        List<DownloadingAssetBundle> GetUpdateBundleNames(AssetBundleManifest manifest)
        {
            var updateBundleNames = new List<string>();

            // built in bundles
            foreach (string bundleName in manifest.GetBuiltinAssetBundleNames())
            {
                // Built-in bundles are listed only when their hash differs, with no file check,
                // because they can also load from StreamingAssets.
                if (IsBundleDifferenceHash(bundleName, manifest.GetAssetBundleHash(bundleName)))
                {
                    updateBundleNames.Add(bundleName);
                }
            }

            // downloadable bundles
            foreach (string bundleName in manifest.GetRemoteAssetBundleNames())
            {
                string cachePath = GetBundlePath(bundleName);
                // Remote bundles are listed when their hash differs or their file is missing, and
                // variant bundles only when they match an active variant. Example: with active
                // variants {"sd"}, "ui.hd" is skipped even if its hash changed.
                if (bundleName.IsVariantAssetBundle())
                {
                    if (IsActiveVariant(bundleName))
                    {
                        if (IsBundleDifferenceHash(bundleName, manifest.GetAssetBundleHash(bundleName)) || !System.IO.File.Exists(cachePath))
                        {
                            updateBundleNames.Add(bundleName);
                        }
                    }
                }
                else
                {
                    if (IsBundleDifferenceHash(bundleName, manifest.GetAssetBundleHash(bundleName)) || !System.IO.File.Exists(cachePath))
                    {
                        updateBundleNames.Add(bundleName);
                    }
                }
            }

            var ret = new List<DownloadingAssetBundle>();
            foreach (string bundleName in updateBundleNames)
            {
                var downloading = new DownloadingAssetBundle(bundleName);
                ret.Add(downloading);
            }
            return ret;
        }


        void DownloadUpdateAssetBundle()
        {
            // Every pending request is started at once; entries that already succeeded are
            // skipped, which lets a retry fetch only the failed bundles.
            foreach (DownloadingAssetBundle downloading in _downloadingBundles)
            {
                if (!downloading.isSuccess)
                {
                    string url = GetBundleUrl(downloading.bundleName);
                    HttpRequestHelper.GetBytes(url, null, res =>
                    {
                        if (res.success)
                        {
                            // Only successful downloads move the progress bar; a failure just
                            // marks the entry done.
                            downloading.hasDone = true;
                            downloading.isSuccess = true;
                            // If success, temporary save file another folder
                            SaveAssetBundleTemporary(downloading.bundleName, res.bytes);
                            UpdateDownloadingProgress();
                        }
                        else
                        {
                            downloading.hasDone = true;
                            downloading.isSuccess = false;
                        }

                        // Each response checks completion, so the last one to arrive decides the
                        // outcome.
                        CheckDownloadBundleComplete();
                    });
                }
            }
        }

        void CheckDownloadBundleComplete()
        {
            if (IsDownloadingBundleComplete())
            {
                if (IsDownloadingBundleSuccess())
                {
                    // Files move into the downloaded folder only when every bundle succeeded; on
                    // failure the temporary files stay for a retry and the cached bundles are left
                    // alone.
                    ReplaceNewAssetBundles();
                    OnLoadFromServerCallback(true, true);
                }
                else
                {
                    OnLoadFromServerCallback(false, true);
                }
            }
        }

        void SaveAssetBundleTemporary(string bundleName, byte[] bytes)
        {
            string folder = GetTemporaryDirectoryPath();
            System.IO.Directory.CreateDirectory(folder);

            string filePath = Path.Combine(folder, bundleName);
            // Overwrites any earlier temporary file of the same name.
            File.WriteAllBytes(filePath, bytes);
        }

        bool IsDownloadingBundleComplete()
        {
            foreach (DownloadingAssetBundle downloading in _downloadingBundles)
            {
                if (!downloading.hasDone)
                {
                    return false;
                }
            }
            return true;
        }

        bool IsDownloadingBundleSuccess()
        {
            foreach (DownloadingAssetBundle downloading in _downloadingBundles)
            {
                if (!downloading.isSuccess)
                {
                    return false;
                }
            }
            return true;
        }

        void UpdateDownloadingProgress()
        {
            // Example: 3 of 4 bundles done after the manifest gives 3 / 4 * 0.7 + 1 * 0.3 = 0.825;
            // the count is a float, so the division is not truncated.
            float downloadedBundles = _downloadingBundles.Count(downloading => downloading.isSuccess == true);
            float downloadingBundleProgress = 0;
            if (_downloadingBundles.Count > 0)
            {
                downloadingBundleProgress = downloadedBundles / _downloadingBundles.Count * DOWNLOAD_ASSET_BUNDLE_WEIGHT;
            }
            else // Zero downloading bundle, the bundle part is complete
            {
                // With nothing to download, the bundle share counts as complete, so progress
                // reaches 1 as soon as the manifest is read.
                downloadingBundleProgress = DOWNLOAD_ASSET_BUNDLE_WEIGHT;
            }
            float manifestProgress = _updateManifestProgress * DOWNLOAD_MANIFEST_WEIGHT;
            float finalProgress = downloadingBundleProgress + manifestProgress;
            if (OnDownloadProgress != null)
            {
                OnDownloadProgress.Invoke(finalProgress);
            }
        }

        void OnLoadFromServerCallback(bool isSuccess, bool isNewBundle)
        {
            if (OnLoadFromServerDone != null)
            {
                OnLoadFromServerDone.Invoke(isSuccess, isNewBundle);
            }
        }

        void OnLoadFromLocalCallback(bool isSuccess)
        {
            if (OnLoadFromLocalDone != null)
            {
                OnLoadFromLocalDone.Invoke(isSuccess);
            }
        }

        /// <summary>
        /// Clearing hasDone on the failed entries lets the completion check wait for them again. If
        /// no bundle failed, the manifest itself failed, so the whole check runs again.
        /// </summary>
        public void RetryDownloadFailedBundle()
        {
            if (!IsDownloadingBundleSuccess())
            {
                foreach (DownloadingAssetBundle downloading in _downloadingBundles)
                {
                    downloading.hasDone = downloading.isSuccess;
                }
                DownloadUpdateAssetBundle();
            }
            else
            {
                CheckAndUpdateFromServer();
            }
        }

        public void RecheckActiveVariants(string[] variants)
        {
            // Only additions count: a variant in the new array missing from the old one triggers a
            // new server check, while removing variants alone changes nothing, not even
            // _activeVariants. Example: old {hd, en} and new {hd} keeps the old array. SetupConfig
            // must have set _activeVariants first, because new List<string>(null) throws.
            var previousVariants = new List<string>(_activeVariants);
            bool activeVariantChanged = false;
            foreach (string variant in variants)
            {
                if (!previousVariants.Contains(variant))
                {
                    activeVariantChanged = true;
                    break;
                }
            }

            // Reload asset bundles if variants changed
            if (activeVariantChanged)
            {
                _activeVariants = variants;

                CheckAndUpdateFromServer();
            }
        }

        public AssetBundle GetLoadedAssetBundle(string bundleName, bool isMatchWholeWords = true)
        {
            // Downloadable bundles are searched before built-in ones, so a downloadable bundle
            // wins when both match. With isMatchWholeWords false, the first name containing
            // bundleName is returned.
            if (isMatchWholeWords)
            {
                foreach (AssetBundle bundle in _loadedAssetBundles)
                {
                    if (bundle != null && bundle.name.Equals(bundleName))
                    {
                        return bundle;
                    }
                }
                foreach (AssetBundle bundle in _loadedBuiltInAssetBundles)
                {
                    if (bundle != null && bundle.name.Equals(bundleName))
                    {
                        return bundle;
                    }
                }
            }
            else
            {
                foreach (AssetBundle bundle in _loadedAssetBundles)
                {
                    if (bundle != null && bundle.name.Contains(bundleName))
                    {
                        return bundle;
                    }
                }
                foreach (AssetBundle bundle in _loadedBuiltInAssetBundles)
                {
                    if (bundle != null && bundle.name.Contains(bundleName))
                    {
                        return bundle;
                    }
                }
            }
            return null;
        }

        public T LoadResourceFromLoadedBundles<T>(string name) where T : UnityEngine.Object
        {
            foreach (AssetBundle bundle in _loadedAssetBundles)
            {
                // Unity reports asset names as lowercase paths, so the lowercased substring only
                // picks candidate bundles; the loaded asset must then have exactly the requested
                // name. Only downloadable bundles are searched.
                var validNames = bundle.GetAllAssetNames();
                for (var i = 0; i < validNames.Length; i++)
                {
                    if (validNames[i].Contains(name.ToLower()))
                    {
                        var asset = bundle.LoadAsset<T>(name);
                        if (asset != null && asset.name == name)
                        {
                            return asset;
                        }
                    }
                }

            }

            return null;
        }

        List<string> GetBundleNamesFromLocalManifest()
        {
            var localBundleNames = new List<string>();
            foreach (string bundleName in _localManifest.GetRemoteAssetBundleNames())
            {
                if (bundleName.IsVariantAssetBundle())
                {
                    if (IsActiveVariant(bundleName))
                    {
                        localBundleNames.Add(bundleName);
                    }
                }
                else
                {
                    localBundleNames.Add(bundleName);
                }
            }
            return localBundleNames;
        }

        bool IsActiveVariant(string bundleName)
        {
            // Matching is by substring, so variant "hd" matches "ui.hd"; an empty variant array
            // matches nothing.
            foreach (string activeVariant in _activeVariants)
            {
                if (bundleName.Contains(activeVariant))
                {
                    return true;
                }
            }
            return false;
        }

        AssetBundle LoadAssetBundle(string bundleName)
        {
            string filePath = GetBundlePath(bundleName);
            // Only the downloaded folder is consulted; a missing file gives null rather than an
            // exception.
            if (System.IO.File.Exists(filePath))
            {
                var bundle = AssetBundle.LoadFromFile(filePath);
                return bundle;
            }
            return null;
        }

        string GetBundlePath(string bundleName)
        {
            string ret = Path.Combine(GetBundleDirectoryPath(), bundleName);
            return ret;
        }

        string GetBundleUrl(string bundleName)
        {
            // Plain concatenation, so the URL from SetupConfig must end with its own separator.
            return _downloadUrl + bundleName;
        }

        string GetBundleDirectoryPath()
        {
            return Application.persistentDataPath + "/" + ASSET_BUNDLE_DIRECTORY_NAME;
        }

        string GetTemporaryDirectoryPath()
        {
            string ret = Application.persistentDataPath + "/" + ASSET_BUNDLE_DIRECTORY_TEMP_NAME;
            return ret;
        }

        /*
         * Determine if a new asset bundle should replace a local, cached bundle.
         * return true if any of the following:
         *  No local copy of the asset bundle
         *  The hash for this bundle has changed as compared to the local manifest
         **/
        bool IsBundleDifferenceHash(string bundleName, Hash128 hashCode)
        {
            if (_localManifest != null)
            {
                Hash128 localHash = _localManifest.GetAssetBundleHash(bundleName);
                if (localHash.isValid)
                {
                    if (localHash.Equals(hashCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        void ReplaceNewAssetBundles()
        {
            // Move and replace files from Temporary folder to the downloaded content folder
            System.IO.Directory.CreateDirectory(GetBundleDirectoryPath());
            // Each file is deleted at its destination and then moved, because Directory.Move
            // refuses an existing target; File.Delete does nothing when the file is missing.
            string tempFolder = GetTemporaryDirectoryPath();
            string[] tempfileEntries = System.IO.Directory.GetFiles(tempFolder);
            foreach (var file in tempfileEntries)
            {
                string fileName = System.IO.Path.GetFileName(file);
                string newPath = GetBundlePath(fileName);

                System.IO.File.Delete(newPath);
                System.IO.Directory.Move(file, newPath);
            }
            // The new manifest moves with the bundles, but _localManifest in memory stays old
            // until LoadLocalBundleManifest runs again.
            System.IO.Directory.Delete(tempFolder, true);
        }

        void CheckLoadAssetBundles()
        {
            if (_loadedAssetBundles.Count == 0)
            {
                LoadLocalBundleManifest();
                LoadLocalAssetBundles();
            }
        }

        /**
         * Determine if all bundles against specified variants are loaded.
         * */
        public bool IsActiveVariantsLoaded(string[] activeVariants)
        {
            // A null array counts as loaded, and so does an empty one; otherwise each variant
            // needs at least one downloadable bundle whose name contains it.
            if (activeVariants == null)
            {
                return true;
            }
            foreach (string variant in activeVariants)
            {
                bool variantLoaded = false;
                foreach (var ab in _loadedAssetBundles)
                {
                    if (ab.name.Contains(variant))
                    {
                        variantLoaded = true;
                    }
                }
                if (!variantLoaded)
                {
                    return false;
                }
            }
            return true;
        }

        public void UnloadAllAssetBundles()
        {
            // Listeners hear about the unload before any bundle is released. Unload(true) also
            // destroys assets loaded from these bundles, while built-in bundles stay loaded.
            if (OnUnloadAssetBundle != null)
            {
                OnUnloadAssetBundle.Invoke();
            }

            foreach (var bundle in _loadedAssetBundles)
            {
                if (bundle != null)
                {
                    bundle.Unload(true);
                }
            }

            _loadedAssetBundles.Clear();
        }

        /**
         * Unloads existing instance of AssetBundle and reloads in memory
         * */
        public AssetBundle RenewAssetBunlde(string bundleName)
        {
            // Find asset bundle and unload it
            var existing = GetLoadedAssetBundle(bundleName, true);

            // The exact-name lookup may find the bundle in either list, so it is removed from
            // both. The reload comes only from the downloaded folder and always joins the
            // downloadable list, even when the old copy was built-in.
            if (existing != null)
            {
                existing.Unload(true);
                _loadedAssetBundles.Remove(existing);
                _loadedBuiltInAssetBundles.Remove(existing);
            }

            // Reload the asset bundle in memory

            var newBundle = LoadAssetBundle(bundleName);

            // Returns null when no downloaded file exists; the old copy is gone either way.
            if (newBundle != null)
                _loadedAssetBundles.Add(newBundle);

            return newBundle;
        }
    }
}
