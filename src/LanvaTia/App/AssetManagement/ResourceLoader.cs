/*
 * Keeps a list of ResourcePack assets loaded through the injected AssetManager.
 * PrepareResourcePack only queues paths, and nothing loads until LoadResources drains the queue.
 * GetResourcePack does both steps on a miss, using the pack name as the path. Unloading only
 * removes packs from the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;

namespace LanvaTia.App.AssetManagement
{
    public class ResourceLoader : AbstractGameSystem
    {
        #region Properties
        [SerializeField]
        private List<ResourcePack> m_LoadedResourcePacks = new List<ResourcePack>();
        private Queue<string> m_ResourcePacksToLoad = new Queue<string>();
        #endregion

        public void PrepareResourcePack(string pathToPack)
        {
            m_ResourcePacksToLoad.Enqueue(pathToPack);
        }

        public void LoadResources()
        {
            // Drains every queued path, including ones queued before this call. A path whose load
            // returns null is dropped with no retry.
            while (m_ResourcePacksToLoad.Count > 0)
            {
                var pack = m_AssetManager.LoadResourceFromLoadedBundles<ResourcePack>(m_ResourcePacksToLoad.Dequeue());
                if (pack != null)
                {
                    m_LoadedResourcePacks.Add(pack);
                }
            }
        }

        public ResourcePack GetResourcePack(string packName)
        {
            // On a miss the name is queued and the whole queue is loaded, so other pending paths
            // load too. If no pack with this name appears after that, null is returned.
            if (!m_LoadedResourcePacks.Any(loaded => loaded.name == packName))
            {
                PrepareResourcePack(packName);
                LoadResources();
            }

            for (int i = 0; i < m_LoadedResourcePacks.Count; i++)
            {
                if (m_LoadedResourcePacks[i].name == packName)
                {
                    return m_LoadedResourcePacks[i];
                }
            }

            return null;
        }

        public void UnloadAllResourcePack()
        {
            // Walks backwards because each call removes an entry, which would shift the later
            // indices under a forward loop.
            for (int i = m_LoadedResourcePacks.Count - 1; i >= 0; i--)
            {
                UnloadResourcePack(m_LoadedResourcePacks[i]);
            }
        }

        public void UnloadResourcePack(string packName)
        {
            UnloadResourcePack(m_LoadedResourcePacks.FirstOrDefault(p => p.name == packName));
        }

        public void UnloadResourcePack(ResourcePack pack)
        {
            if (pack != null)
            {
                m_LoadedResourcePacks.Remove(pack);
            }
        }

        public override void OnLevelLoaded(Level aLevel)
        {

        }

        public override void OnLevelReset(Level aLevel)
        {

        }

        public override void OnContextLoaded(Context aContext)
        {

        }

        public override void OnContextUnloaded(Context aContext)
        {

        }

        public override void OnAppPaused()
        {

        }

        public override void OnAppResumed()
        {

        }

        /// <summary>
        /// Injected by Zenject. LoadResources and GetResourcePack need it set before they run.
        /// </summary>
        [Zenject.Inject]
        private Core.AssetManagement.AssetManager m_AssetManager;
    }
}
