/*
 * Turns integer module ids into live module instances. Showing and hiding go through the
 * GroupModule whose type matches the group recorded for each id. Show reuses a cached handler when
 * the group has one; otherwise the handler is queued, and Update later instantiates the module
 * from an asset-bundle prefab, injects it and its PlayMaker FSM actions, and passes it to the
 * group to show. Prefabs are cached per id, and both caches are cleared when bundles unload. Also
 * keeps a reference-counted static background, a frozen frame rendered by a clone of the main
 * camera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.ScreenManagement;
using Zenject;
using HutongGames.PlayMaker;
using LanvaTia.GameKit;

using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Hearts.UI.GenericDialog;
using UnityEngine.EventSystems;

public class ModuleManager : AbstractGameSystem
{
    public Camera starMapCamera;
    [Header("Static Background")]
    public RawImage rawImageBackground;
    public Camera mainCamera;
    protected RenderTexture renderTexture;
    protected Camera cloneCamera;
    /// <summary>
    /// Counts outstanding ShowStaticBackground calls; HideStaticBackground only tears the
    /// background down when this reaches zero or when forced.
    /// </summary>
    protected int staticCounter;
    [Inject] private UIScreenManager _uiManager;
    [Inject] private DiContainer _container;
    [Inject] private AssetManager _assetManager;
    [Inject] private HiveManager _hiveManager;
    [Inject] private DialogManager _dialogManager;
    /// <summary>
    /// Static cache behind the eventSystem property, shared by every instance.
    /// </summary>
    private static EventSystem _eventSystem;

    /// <summary>
    /// The counter is raised before the scene check, so the refused case is balanced by the
    /// HideStaticBackground call it makes.
    /// </summary>
    public void ShowStaticBackground()
    {
        staticCounter++;
        for (int i = 0; i < SceneManager.sceneCount; i ++)
        {
            if (SceneManager.GetSceneAt(i).name.Equals("MainGameScene"))
            {
                Debug.LogError("Do not show StaticBackground in MainGame");
                HideStaticBackground();
                return;
            }
        }
        // Only the first show in a nested series activates anything; later calls only raise the
        // counter. For example, two shows then one hide leave the counter at 1 and the background
        // still visible.
        if (rawImageBackground.gameObject.activeSelf == false)
        {
            cloneCamera.gameObject.SetActive(true);
            rawImageBackground.gameObject.SetActive(true);
            StartCoroutine(WaitShowStaticBackground());
        }
    }

    /// <summary>
    /// Waits one frame so the enabled clone camera renders once into renderTexture, then disables
    /// it and hides the live parallax background module, leaving the frozen frame on the raw image
    /// in its place.
    /// </summary>
    IEnumerator WaitShowStaticBackground()
    {
        yield return null;
        cloneCamera.gameObject.SetActive(false);
        var background = Module<Parallaxing>(Scenes.BackGround);
        if (background != null)
        {
            background.Hide();
        }
    }

    /// <summary>
    /// Without force, decrements and returns while other shows remain; with force the counter
    /// resets to zero whatever the nesting. At zero the clone camera and image are disabled and the
    /// parallax background module, if presenting, is shown again.
    /// </summary>
    public void HideStaticBackground(bool force = false)
    {
        if (force == true)
        {
            staticCounter = 0;
        }
        else
        {
            staticCounter--;
            if (staticCounter > 0)
            {
                return;
            }
            // Resets a count that reached zero or below, so unmatched hides never leave it
            // negative.
            staticCounter = 0;
        }
        cloneCamera.gameObject.SetActive(false);
        rawImageBackground.gameObject.SetActive(false);
        var background = Module<Parallaxing>(Scenes.BackGround);
        if (background != null)
        {
            background.Show();
        }
    }

    /// <summary>
    /// Called from Start. Builds a screen-sized temporary texture, released in OnDestroy, and a
    /// copy of mainCamera that renders into it. The clone's AudioListener, Physics2DRaycaster and
    /// CameraEndOfFrameDelegate are destroyed so the copy does not duplicate the main camera's
    /// listener, 2D raycasting or end-of-frame callbacks. Depth -2 makes it render before cameras
    /// of higher depth.
    /// </summary>
    protected void SetupStaticBackground()
    {
        renderTexture = RenderTexture.GetTemporary(Screen.width, Screen.height);
        rawImageBackground.gameObject.SetActive(false);
        rawImageBackground.texture = renderTexture;
        cloneCamera = Instantiate(mainCamera);
        var audioListener = cloneCamera.GetComponent<AudioListener>();
        Destroy(audioListener);
        var physics2DRaycaster = cloneCamera.GetComponent<Physics2DRaycaster>();
        Destroy(physics2DRaycaster);
        var cameraEndOfFrameDelegate = cloneCamera.GetComponent<CameraEndOfFrameDelegate>();
        Destroy(cameraEndOfFrameDelegate);
        cloneCamera.gameObject.SetActive(false);
        cloneCamera.depth = -2;
        cloneCamera.targetTexture = renderTexture;
    }


    #region Group and Handle

    /// <summary>
    /// Searched by exact type in GetGroupByModuleId; the first entry is the fallback group, so the
    /// list must not be empty.
    /// </summary>
    [SerializeField] private List<GroupModule> _groupModules = new List<GroupModule>();

    public List<GroupModule> GroupModules
    {
        get
        {
            return _groupModules;
        }
    }

    /// <summary>
    /// Handlers from Show that had no cached instance; Update drains the whole list each frame.
    /// </summary>
    [SerializeField] private List<ModuleHandler> _waitingModules = new List<ModuleHandler>();
    /// <summary>
    /// Prefab components keyed by module id and instantiated for each new module; filled by
    /// LoadModuleSync or by Update when an async request finishes.
    /// </summary>
    [SerializeField] private Dictionary<int, BaseModule> _assetModules = new Dictionary<int, BaseModule>();
    /// <summary>
    /// In-flight async prefab loads by module id; Update moves finished ones into _assetModules and
    /// removes them here.
    /// </summary>
    [SerializeField] private Dictionary<int, AssetBundleRequest> _assetsRequesting = new Dictionary<int, AssetBundleRequest>();

    /// <summary>
    /// Each subscription here is undone in OnDestroy.
    /// </summary>
    public void Start()
    {
        _assetManager.OnLoadFromLocalDone += OnAssetLoadFromServerDone;
        _assetManager.OnUnloadAssetBundle += OnUnloadAssetBundle;
        _hiveManager.onInitializationComplete += OnBootstrappingComplete;
        SceneManager.sceneLoaded += OnSceneLoaded;

        SetupStaticBackground();
    }

    public void OnDestroy()
    {
        _assetManager.OnLoadFromLocalDone -= OnAssetLoadFromServerDone;
        _assetManager.OnUnloadAssetBundle -= OnUnloadAssetBundle;
        _hiveManager.onInitializationComplete -= OnBootstrappingComplete;
        SceneManager.sceneLoaded -= OnSceneLoaded;
        RenderTexture.ReleaseTemporary(renderTexture);
    }

    public bool IsPresenting(int moduleId)
    {
        var groupModule = GetGroupByModuleId(moduleId);
        return groupModule.GetPresentingModule(moduleId) != null;
    }

    /// <summary>
    /// Returns the handler at once, even when no instance exists yet. In that case the handler is
    /// queued, and InjectFinish shows it later with the handler's ShowArgs.
    /// </summary>
    public ModuleHandler Show(int moduleId, params object[] args)
    {
        var groupModule = GetGroupByModuleId(moduleId);
        var handler = groupModule.GetCachingModule(moduleId);
        if (handler == null)
        {
            handler = new ModuleHandler(moduleId, args);
            _waitingModules.Add(handler);
        }
        else
        {
            groupModule.Show(handler, args);
        }
        return handler;
    }

    /// <summary>
    /// Returns null and does nothing when the module is not presenting.
    /// </summary>
    public ModuleHandler Hide(int moduleId, params object[] args)
    {
        var groupModule = GetGroupByModuleId(moduleId);
        var handler = groupModule.GetPresentingModule(moduleId);
        if (handler == null)
        {
            return null;
        }
        return Hide(handler, args);
    }

    public ModuleHandler Hide(ModuleHandler handler, params object[] args)
    {
        var groupModule = GetGroupByModuleHandler(handler);
        groupModule.Hide(handler, args);

        return handler;
    }

    /// <summary>
    /// Returns null both when the module is not presenting and when its instance is not a T,
    /// because of the as cast.
    /// </summary>
    public T Module<T>(int moduleId) where T : BaseModule
    {
        var groupModule = GetGroupByModuleId(moduleId);
        var handler = groupModule.GetPresentingModule(moduleId);
        if (handler == null)
        {
            return null;
        }

        return handler.Module as T;
    }

    public void OnAssetLoadFromServerDone(bool isSuccess)
    {
    }

    /// <summary>
    /// Cached prefabs come from bundles, so both caches are emptied and every group is rebooted;
    /// the next creation reloads the prefab.
    /// </summary>
    public void OnUnloadAssetBundle()
    {
        _assetModules.Clear();
        _assetsRequesting.Clear();

        GroupModules.ForEach(g => g.Reboot());
    }

    /// <summary>
    /// Forces the static constructors of Dialogs, Scenes and Notifications to run before
    /// LoadAssetByCategory reads Modules._metas, so whatever those constructors set up is in place
    /// for the preload.
    /// </summary>
    public void OnBootstrappingComplete()
    {
        _assetModules.Clear();
        _assetsRequesting.Clear();
        foreach (var registry in new[] { typeof(Dialogs), typeof(Scenes), typeof(Notifications) })
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(registry.TypeHandle);
        LoadAssetByCategory(Modules.COMMON_CATEGORY);
    }

    void Update()
    {
        if (_waitingModules.Count > 0)
        {
            // Each creation runs as a coroutine, and the lambda captures that iteration's handler.
            // The list is cleared only after the loop because it cannot be modified while being
            // enumerated.
            foreach (var handler in _waitingModules)
            {
                CreateModule(handler.Id, module => OnCreateModule(handler, module));
            }
            _waitingModules.Clear();
        }

        if (_assetsRequesting.Count > 0)
        {
            // Finished keys are collected and removed after the loop because a Dictionary cannot
            // change during enumeration. A finished request whose asset is not a GameObject is
            // dropped without caching, so a later CreateByAssetBundle for that id loads it
            // synchronously.
            var done = new List<int>();
            foreach (var pair in _assetsRequesting)
            {
                if (pair.Value.isDone == false)
                {
                    continue;
                }

                done.Add(pair.Key);
                var asset = pair.Value.asset as GameObject;
                if (asset == null)
                {
                    continue;
                }
                var module = asset.GetComponent<BaseModule>();
                _assetModules.Add(pair.Key, module);
            }

            foreach (var id in done)
            {
                _assetsRequesting.Remove(id);
            }
        }
    }

    /// <summary>
    /// Attaches the instance to its handler and lets the group register it before injection.
    /// Showing waits for InjectFinish, so the module is presented only after its dependencies are
    /// injected.
    /// </summary>
    private void OnCreateModule(ModuleHandler handler, BaseModule module)
    {
        handler.Module = module;
        var groupModule = GetGroupByModuleId(handler.Id);
        groupModule.OnCreateModule(handler);
        StartCoroutine(Inject(handler, InjectFinish));
    }

    private void InjectFinish(ModuleHandler hanlder)
    {
        hanlder.Injected();
        var groupModule = GetGroupByModuleId(hanlder.Id);
        groupModule.Show(hanlder, hanlder.ShowArgs);
    }

    /// <summary>
    /// Compares the exact runtime type with the group recorded in Modules._metas, so subclasses of
    /// that group type do not match; an id with no matching group falls back to the first group.
    /// </summary>
    private GroupModule GetGroupByModuleId(int moduleId)
    {
        foreach (var module in GroupModules)
        {
            if (module.GetType() == Modules._metas[moduleId].group)
            {
                return module;
            }
        }
        return _groupModules[0];
    }

    private GroupModule GetGroupByModuleHandler(ModuleHandler handler)
    {
        return GetGroupByModuleId(handler.Id);
    }

    void CreateModule(int moduleId, Action<BaseModule> onComplete)
    {
        var groupModule = GetGroupByModuleId(moduleId);
        var isAssetBundleMode = true;

        if (isAssetBundleMode)
        {
            StartCoroutine(CreateByAssetBundle(moduleId, onComplete));
            return;
        }

        StartCoroutine(CreateByPrefab(moduleId, onComplete));
    }

    IEnumerator CreateByPrefab(int moduleId, Action<BaseModule> onComplete)
    {
        BaseModule prefab = null;
        onComplete.Do(prefab);
        yield break;
    }

    /// <summary>
    /// Makes sure the prefab is cached: it loads synchronously when no request exists, or yields
    /// each frame while Update finishes an async preload of the same id. It then passes a new
    /// instance at the origin, not the prefab, to onComplete.
    /// </summary>
    IEnumerator CreateByAssetBundle(int moduleId, Action<BaseModule> onComplete)
    {
        BaseModule assetModule = null;
        if (_assetModules.ContainsKey(moduleId) == false)
        {
            if (_assetsRequesting.ContainsKey(moduleId) == false)
            {
                LoadModuleSync(moduleId);
            }
            else
            {
                while (_assetsRequesting.ContainsKey(moduleId))
                {
                    yield return null;
                }
            }
        }
        assetModule = _assetModules[moduleId];
        var module = Instantiate(assetModule, Vector3.zero, Quaternion.identity);
        onComplete.Do(module);
        yield return null;
    }

    /// <summary>
    /// Starts a background load only when the id is neither cached nor requested and its bundle is
    /// already loaded. Otherwise nothing happens, and creation later falls back to LoadModuleSync.
    /// </summary>
    public void LoadModuleAsync(int moduleId)
    {
        string bundleString = Modules.GetBundle(moduleId);
        string nameString = Modules.GetName(moduleId);

        if (_assetModules.ContainsKey(moduleId)) return;

        if (_assetsRequesting.ContainsKey(moduleId)) return;

        var assetBundle = _assetManager.GetLoadedAssetBundle(bundleString, false);
        if (assetBundle != null)
        {
            var request = assetBundle.LoadAssetAsync<GameObject>(nameString);
            _assetsRequesting.Add(moduleId, request);
        }
    }

    /// <summary>
    /// Blocking load through AssetManager. Dictionary.Add throws on a duplicate key, so callers
    /// must check the id is not cached.
    /// </summary>
    void LoadModuleSync(int moduleId)
    {
        string bundleString = Modules.GetBundle(moduleId);
        string nameString = Modules.GetName(moduleId);

        var asset = _assetManager.LoadAsset<GameObject>(bundleString, nameString, false);
        var module = asset.GetComponent<BaseModule>();
        _assetModules.Add(moduleId, module);
    }

    /// <summary>
    /// Injects bindings into the module's GameObject, then into every action of every state of each
    /// PlayMakerFSM on the module's root, since FSM actions are plain objects rather than
    /// components. For an FSM not yet initialized it waits one frame before reading its states.
    /// </summary>
    IEnumerator Inject(ModuleHandler handler, Action<ModuleHandler> onFinish)
    {
        var module = handler.Module;
        _container.InjectGameObject(module.gameObject);

        var playMakerFsms = module.GetComponents<PlayMakerFSM>();
        if (playMakerFsms.Length == 0)
        {
            onFinish.Do(handler);
            yield break;
        }

        var time = Time.realtimeSinceStartup;
        foreach (var playMakerFsm in playMakerFsms)
        {
            var fsm = playMakerFsm.Fsm;
            if (fsm.Initialized == false)
            {
                yield return null;
            }

            foreach (var state in fsm.States)
            {
                foreach (var action in state.Actions)
                {
                    _container.Inject(action);
                }
            }
        }

        onFinish.Do(handler);
        yield return null;
    }

    /// <summary>
    /// Runs on every scene load, additive ones included, because the load mode is ignored.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        _groupModules.ForEach(g => g.OnHideChangeScene());
    }

    /// <summary>
    /// Starts async preloads for each registered module whose category equals the given one under
    /// ordinal, case-sensitive comparison; LoadModuleAsync skips ids already cached or requested.
    /// </summary>
    void LoadAssetByCategory(string category)
    {
        foreach (var pair in Modules._metas)
        {
            string compgareCateory = category;
            string moduleCategory = pair.Value.category;

            int result = string.CompareOrdinal(compgareCateory, moduleCategory);
            if (result == 0)
            {
                LoadModuleAsync(pair.Key);
            }
        }
    }

    #endregion

    #region DialogAPI

    public DialogManager DialogManager()
    {
        return _dialogManager;
    }

    /// <summary>
    /// Resolves lazily: first the current EventSystem, then a GameObject named EventSystem, then
    /// any EventSystem in the scene. A null result is not cached, and a cached one that Unity has
    /// destroyed compares equal to null, so both cases are looked up again on the next read.
    /// </summary>
    public static EventSystem eventSystem
    {
        get
        {
            if (_eventSystem != null)
            {
                return _eventSystem;
            }
            _eventSystem = EventSystem.current;
            if (_eventSystem == null)
            {
                var findEventSystem = GameObject.Find("EventSystem");
                if (findEventSystem != null)
                {
                    _eventSystem = findEventSystem.GetComponent<EventSystem>();
                }
            }

            if (_eventSystem == null)
            {
                _eventSystem = FindObjectOfType<EventSystem>();
            }
            return _eventSystem;
        }
    }

    #endregion
}
