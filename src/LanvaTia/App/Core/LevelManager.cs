using UnityEngine;
using System.Collections.Generic;
using Zenject;
using UnityEngine.SceneManagement;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// Responsible for easily managing the grebbing of anything that pertains to a Level object. Manages loading and unloading of
    /// "Levels" in which levels being individual Unity Scenes. While a Level is loaded, all of the components inside its scene
    /// are available for use.By callng the functions NotifyLevelLoaded and NotifyLevelUnloaded we can ensure that all
    /// game systems are properly working and loading in sequence. Level's components should only be active in game once
    /// both NotifyLevelLoaded and NotifyLevelUnloaded are both complete.
    /// </summary>
    public class LevelManager : AbstractGameSystem
    {
        ZenjectSceneLoader m_SceneLoader;

        [Inject]
        private AppHub m_Application;

        [Inject]
        private AppConfig appConfig;

        /// <summary>
        /// Set only when a Level reports itself through LevelLoaded, and not cleared on unload.
        /// </summary>
        private Level m_CurrentLevel;   // "Levels" are the logical Scenes of Unity
        public Level currentLevel
        {
            get
            {
                return m_CurrentLevel;
            }
        }

        private LevelData m_CurrentLevelData;
        public List<LevelData> levelDataList
        {
            get
            {
                return m_LevelDataList;
            }
        }
        public Camera levelCamera
        {
            get
            {
                return m_LevelCamera;
            }
            set
            {
                m_LevelCamera = value;
            }
        }

        [SerializeField]
        private UnityEngine.Skybox m_Skybox;

        [SerializeField]
        private Camera m_LevelCamera;

        [SerializeField]
        private List<LevelData> m_LevelDataList = new List<LevelData>();

        /// <summary>
        /// Clears the level data cached in the list.
        /// </summary>
        public void ClearLevelDataList()
        {
            m_LevelDataList.Clear();
        }

        public void BuildLevelDataList()
        { }

        /// <summary>
        /// Must be called before any LoadLevel, which otherwise dereferences a null loader.
        /// </summary>
        public void SetSceneLoader(ZenjectSceneLoader aZenjectSceneLoader)
        {
            m_SceneLoader = aZenjectSceneLoader;
        }

        /// <summary>
        /// The data is captured first because unloading clears the current level data.
        /// </summary>
        public void ResetLevel()
        {
            LevelData tLevelData = m_CurrentLevelData;
            UnloadCurrentLevel();
            LoadLevel(tLevelData);
        }

        public void LoadLevel(LevelData aLevelData)
        {
            UnloadCurrentLevel();
            // Loading as a child container lets the level scene resolve bindings from the
            // dependency scene.
            m_SceneLoader.LoadSceneAdditive(aLevelData.sceneName, Zenject.LoadSceneContainerMode.Child); //load the level as a child of the dependancyscene.
            // Recorded after requesting the load, so the next unload targets this scene by name.
            m_CurrentLevelData = aLevelData;
        }



        public void UnloadCurrentLevel()
        {
            //make sure theres a currently loaded level
            if (m_CurrentLevelData != null)
            {
                // Unload is keyed by scene name; a level whose name differs from its loaded scene
                // will not be unloaded.
                SceneManager.UnloadScene(m_CurrentLevelData.sceneName);
                m_CurrentLevelData = null;
            }
            // The unload notification fires even when no level was loaded.
            NotifyLevelUnloaded();

        }

        /// <summary>
        /// Returns the first entry whose scene matches, skipping null slots in the list; null if
        /// none match.
        /// </summary>
        public LevelData GetLevelSceneDataForScene(Scene aScene)
        {
            //level data will assign it's scene data on awake().
            foreach (LevelData tLevelData in m_LevelDataList)
            {
                if (tLevelData != null && tLevelData.GetScene() == aScene)
                {
                    return tLevelData;
                }
            }
            return null;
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

        private void NotifyLevelLoaded()
        {
        }

        private void NotifyLevelUnloaded()
        {
        }

        public void LevelLoaded(Level level)
        {
            m_CurrentLevel = level;
            NotifyLevelLoaded();
        }

        /// <summary>
        /// Throws if no skybox component is assigned in the inspector.
        /// </summary>
        public void SetSkyBox(Material aSkybox)
        {
            m_Skybox.material = aSkybox;
        }

        public LevelData GetLevelDataForScene(Scene scene)
        {
            foreach (LevelData tLevelData in m_LevelDataList)
            {
                if (tLevelData != null && tLevelData.GetScene() == scene)
                {
                    return tLevelData;
                }
            }
            return null;
        }
    }
}
