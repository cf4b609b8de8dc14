/*
 * Adapts screen resolution and level of detail to the measured frame rate. Update counts frames
 * and unscaled time, and the FPS coroutine turns each half-second window into an fps value raised
 * through onFpsChanged. On events naming the main menu view, fps values are collected after a
 * short delay. On the in-game view they are averaged to lower or raise a resolution scale kept in
 * PlayerPrefs. ChangeResolution applies that scale to the first recorded screen size and pushes a
 * matching level to every registered LodObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;

namespace LanvaTia.GameKit.Lod
{
    public class LodManager : AbstractGameSystem, IGameEventHandler
    {
        [Inject]
        protected GameEventManager eventManager;

        [Inject]
        protected GameData gameData;

        /// <summary>
        /// Filled by RegisterLod; an object registered twice receives each level twice.
        /// </summary>
        public List<LodObject> listLodObjects = new List<LodObject>();

        public delegate void OnFpsChanged(int fps);
        public event OnFpsChanged onFpsChanged;

        public const string KEY_RESOLUTION_DISABLE = "LODResolutionDisable";
        public const string KEY_RESOLUTION_SCALE = "LODResolutionScale";

        public const string KEY_ORIGIN_RESOLUTION_WIDTH = "LODOriginResolutionWidth";
        public const string KEY_ORIGIN_RESOLUTION_HEIGHT = "LODOriginResolutionHeight";

        /// <summary>
        /// Length in seconds of each fps sampling window, so with the default maxFpsCounter of 480
        /// collection stops after about 240 seconds.
        /// </summary>
        public const float frequency = 0.5f;
        protected int frameCount;
        protected float realTimeSinceStartup;

        /// <summary>
        /// Only the presence of the key matters: any stored value makes Start skip fps measurement
        /// and resolution scaling.
        /// </summary>
        protected bool isResolutionScaleDisable
        {
            get
            {
                return PlayerPrefs.HasKey(KEY_RESOLUTION_DISABLE);
            }
        }

        protected ScaleData _scaleData;
        /// <summary>
        /// Read lazily from the global ResolutionData on first access; if GameData is absent or
        /// holds none, default ScaleData is created and cached, and later reads keep that default
        /// even once data appears.
        /// </summary>
        protected ScaleData scaleData
        {
            get
            {
                if (_scaleData == null && gameData != null)
                {
                    var data = gameData.GetGlobalData<ResolutionData>();
                    if (data != null)
                    {
                        _scaleData = data.scaleData;
                    }
                }

                if (_scaleData == null)
                {
                    _scaleData = new ScaleData();
                }

                return _scaleData;

            }
        }


        protected int fps = 60;
        /// <summary>
        /// Samples gathered while SaveFps is subscribed; CheckLastFps averages them.
        /// </summary>
        protected List<int> lastFps = new List<int>();

        public void RegisterLod(LodObject lodObject)
        {
            this.listLodObjects.Add(lodObject);
        }

        [ContextMenu("SetLevel")]
        public void SetLevel(int level)
        {
            foreach (var lodObject in listLodObjects)
            {
                lodObject.SetLevel(level);
            }
        }


        void Start()
        {
            frameCount = 0;
            realTimeSinceStartup = 0;
            eventManager.AddListener(this);

            if (isResolutionScaleDisable)
            {
                return;
            }
            // Dropping any earlier subscription means samples are recorded only after
            // StartSaveFps.
            onFpsChanged -= SaveFps;
            StartCoroutine(FPS());
            InitResolution();
        }


        /// <summary>
        /// Unscaled time keeps the fps figure independent of Time.timeScale.
        /// </summary>
        void Update()
        {
            frameCount++;
            realTimeSinceStartup += Time.unscaledDeltaTime;
        }

        void OnDestroy()
        {
            eventManager.RemoveListener(this);
        }

        /// <summary>
        /// The first run records the current screen size as the origin with scale 1; later runs
        /// reapply the saved scale to that origin, so scaling never compounds on an already reduced
        /// screen.
        /// </summary>
        private void InitResolution()
        {
            var isExistData = PlayerPrefs.HasKey(KEY_ORIGIN_RESOLUTION_WIDTH)
                                && PlayerPrefs.HasKey(KEY_ORIGIN_RESOLUTION_HEIGHT)
                                && PlayerPrefs.HasKey(KEY_RESOLUTION_SCALE)
                                ;
            if (isExistData)
            {
                var scale = PlayerPrefs.GetFloat(KEY_RESOLUTION_SCALE, 1f);
                ChangeResolution(scale);
            }
            else
            {

                PlayerPrefs.SetInt(KEY_ORIGIN_RESOLUTION_WIDTH, Screen.width);
                PlayerPrefs.SetInt(KEY_ORIGIN_RESOLUTION_HEIGHT, Screen.height);
                PlayerPrefs.SetFloat(KEY_RESOLUTION_SCALE, 1);
            }
        }

        /// <summary>
        /// Example: origin 1920x1080 at scale 0.75 gives 1440x810 fullscreen and level 1; above
        /// 0.85 is level 0, 0.7 or less is level 2.
        /// </summary>
        private void ChangeResolution(float scale)
        {
            PlayerPrefs.SetFloat(KEY_RESOLUTION_SCALE, scale);

            var width = PlayerPrefs.GetInt(KEY_ORIGIN_RESOLUTION_WIDTH, Screen.width) * scale;
            var height = PlayerPrefs.GetInt(KEY_ORIGIN_RESOLUTION_HEIGHT, Screen.height) * scale;

            Screen.SetResolution((int)width, (int)height, true);

            var level = 0;

            if (scale <= .7f)
                level = 2;
            else if (scale <= .85f)
                level = 1;

            SetLevel(level);
        }

        /// <summary>
        /// Each pass compares the counters across the wait: 28 frames in 0.5 s rounds to 56 fps.
        /// WaitForSeconds follows scaled time, so at a time scale of zero no new value is produced.
        /// </summary>
        IEnumerator FPS()
        {

            while (true)
            {
                int lastFrameCount = frameCount;
                float lastTime = realTimeSinceStartup;
                yield return new WaitForSeconds(frequency);
                float timeSpan = realTimeSinceStartup - lastTime;
                int deltaFrameCount = frameCount - lastFrameCount;
                fps = Mathf.RoundToInt(deltaFrameCount / timeSpan);

                if (onFpsChanged != null)
                {
                    onFpsChanged(fps);
                }
            }
        }

        /// <summary>
        /// Removing before adding keeps SaveFps subscribed exactly once, however often this runs.
        /// </summary>
        private void StartSaveFps()
        {
            lastFps.Clear();
            onFpsChanged -= SaveFps;
            onFpsChanged += SaveFps;
        }

        private void StopSaveFps()
        {
            StopCoroutine("WaitForSeconds");
            // Unsubscribing ends collection; the FPS coroutine keeps running.
            onFpsChanged -= SaveFps;
        }

        /// <summary>
        /// Collection ends itself once maxFpsCounter samples exist.
        /// </summary>
        private void SaveFps(int fpsValue)
        {
            lastFps.Add(fpsValue);
            if (lastFps.Count >= scaleData.maxFpsCounter)
            {
                StopSaveFps();
            }
        }

        /// <summary>
        /// Below minFps, each pass lowers the scale by scaleStep and the threshold by fpsStep until
        /// the average reaches it, so fpsStep must be positive. Example: average 25 at scale 1
        /// moves the threshold 33→27→21 and the scale 1→0.85→0.7, then minScale sets the floor.
        /// </summary>
        private void CheckLastFps()
        {
            if (lastFps.Count == 0)
            {
                return;
            }
            // Integer division truncates: samples 30 and 31 average to 30.
            var result = lastFps.Sum() / lastFps.Count;
            if (result < scaleData.minFps)
            {
                var scale = PlayerPrefs.GetFloat(KEY_RESOLUTION_SCALE, 1f);
                var fps = scaleData.minFps;
                while (result < fps)
                {
                    scale -= scaleData.scaleStep;
                    fps -= scaleData.fpsStep;
                }
                if (scale < scaleData.minScale)
                {
                    scale = scaleData.minScale;
                }
                ChangeResolution(scale);

            }
            else if (result > scaleData.maxFps)
            {

                var scale = PlayerPrefs.GetFloat(KEY_RESOLUTION_SCALE, 1f);
                // Raising uses half a step, so 0.7 becomes 0.775, capped at 1.
                scale += (scaleData.scaleStep / 2);

                if (scale > 1)
                    scale = 1f;
                ChangeResolution(scale);
            }
        }


        /// <summary>
        /// data must be non-null because its ToString supplies the view name. For the first id,
        /// main_menu_view starts collection after 1.5 s and ingame_view rescales from the samples
        /// and sets quality 4. For the second id, main_menu_view stops collection and ingame_view
        /// sets quality 2.
        /// </summary>
        public void HandleEvent(int eventId, object data)
        {

            if (eventId == -934021290)
            {
                var nameScene = data.ToString();
                if (nameScene.Equals("main_menu_view"))
                {
                    StartCoroutine(WaitForSeconds(1.5f, () =>
                    {
                        StartSaveFps();
                    }));
                }
                else if (nameScene.Equals("ingame_view"))
                {
                    CheckLastFps();
                    QualitySettings.SetQualityLevel(4, true);
                }
            }
            else if (eventId == -1415593760)
            {
                var nameScene = data.ToString();
                if (nameScene.Equals("main_menu_view"))
                {
                    StopSaveFps();

                }
                else if (nameScene.Equals("ingame_view"))
                {
                    QualitySettings.SetQualityLevel(2, true);
                }
            }

        }

        /// <summary>
        /// Invokes callback once after the delay, measured in scaled time.
        /// </summary>
        IEnumerator WaitForSeconds(float seconds, Action callback)
        {
            yield return new WaitForSeconds(seconds);
            callback();

        }

    }
}
