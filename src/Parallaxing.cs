/*
 * Moves background layers by depth-based offsets and drives a scene animator for menu,
 * end-of-match and title states. Update repositions every layer each frame, in the editor too,
 * from the two range values, which OnShow sets for the main menu. Each move method first clears
 * all movement bools, so only the newly set one is requested. Hide switches the whole hierarchy
 * onto the Water layer and saves the old layers, which Show restores.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Zenject;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core.Event;

[ExecuteInEditMode]
public class Parallaxing : BaseScene
{


    [SerializeField] private Camera _camera;
    [SerializeField] private List<Transform> _layers;
    [SerializeField] private float _maxDeep;
    [SerializeField] private float _maxVertical;
    [SerializeField] private float _maxHorizontal;
    [SerializeField, Range(-1, 1)] public float _rangeHorizontal;
    [SerializeField, Range(0, 1)] public float _rangeVertical;
    [SerializeField] private Animator Anim;

    [Inject] private DiContainer _container;
    [Inject] private PlayerStorage _playerStorage;
    [Inject] private GameEventManager _gameEvent;

    private const string AnimLeft = "Left";
    private const string AnimRight = "Right";
    private const string AnimUp = "Up";
    private const string AnimDown = "Down";
    private const string AnimMainMenu = "DefaulMainMenu";
    private const string AnimMainGame = "DefaulMainGame";
    private const string AnimLeftTallDevice = "LeftTallDevice";
    private const string AnimRightTallDevice = "RightTallDevice";
    /// <summary>
    /// Passed as the first OnShow argument to choose the animator state.
    /// </summary>
    public enum TypeSceneParalax
    {
        MainMenu,
        EndOfMatch,
        Title
    }

    /// <summary>
    /// Reset runs before the argument check, so even a call without arguments clears the animator's
    /// bools; args[0] must be a TypeSceneParalax or the cast throws.
    /// </summary>
    public override void OnShow(params object[] args)
    {
        Reset();
        base.OnShow(args);

        if (args.Length == 0)
            return;

        var type = (TypeSceneParalax) args[0];

        if(type == TypeSceneParalax.Title)
        {
            // Owning the item plays the FTUE trigger; each branch tracks a different event.
            if(_playerStorage.CheckPurchaseItem("feature_first_time_enter_game"))
            {
                Anim.SetTrigger("FTUE");
                _gameEvent.Track(2011806416);
            }
            else
            {
                _gameEvent.Track(-493015798);
            }
            
        }
        else if(type == TypeSceneParalax.MainMenu)
        {
            
            Anim.SetBool(AnimMainMenu, true);
            _rangeVertical = 0f;
            _rangeHorizontal = -1;
        }
        else if(type == TypeSceneParalax.EndOfMatch)
        {
            Anim.SetBool(AnimMainGame, true);
        }
    }

    /// <summary>
    /// Binding the instance lets other injected code resolve this Parallaxing; OnDestroy removes
    /// the binding.
    /// </summary>
    void Start()
    {
        _camera = Camera.main;
        if (_container != null)
            _container.Bind<Parallaxing>().FromInstance(this);
    }

    private void OnDestroy()
    {
        if (_container != null)
            _container.Unbind<Parallaxing>();
    }

    /// <summary>
    /// The factor is -(maxDeep - depth) / maxDeep, so _maxDeep must be nonzero. With maxDeep 10 and
    /// depth 5 it is -0.5, and with _maxHorizontal 4 and _rangeHorizontal -1 the x becomes 2. A
    /// layer at depth _maxDeep stays at 0, and positions are set outright, not added.
    /// </summary>
    void Update()
    {
        foreach (var layer in _layers)
        {
            float deep = layer.position.z - _camera.transform.position.z;
            var distance = -((_maxDeep - deep) / _maxDeep) * _maxHorizontal * _rangeHorizontal;
            layer.position = new Vector3(distance, layer.position.y, layer.position.z);

            distance = -((_maxDeep - deep) / _maxDeep) * _maxVertical * _rangeVertical;
            layer.position = new Vector3(layer.position.x, distance, layer.position.z);
        }
    }

    private void Reset()
    {
        Anim.SetBool(AnimLeft, false);
        Anim.SetBool(AnimRight, false);
        Anim.SetBool(AnimUp, false);
        Anim.SetBool(AnimDown, false);
        
        Anim.SetBool(AnimMainMenu, false);
        Anim.SetBool(AnimMainGame, false);
        Anim.SetBool(AnimLeftTallDevice, false);
        Anim.SetBool(AnimRightTallDevice, false);
    }

    public void MoveStarMap(bool isMove)
    {
        Reset();
        if (isMove)
        {
            _gameEvent.Track(-2008321153);
            Anim.SetBool(AnimUp, true);
        }
        else
        {
            Anim.SetBool(AnimDown, true);
        }
    }
    public void MoveCharacterScene(bool isMove)
    {
        Reset();

        if (isMove)
        {
            // Screens wider than 1500 pixels use the TallDevice animator states.
            if (Screen.width > 1500)
            {
                Anim.SetBool(AnimLeftTallDevice, true);
            }
            else
            {
                Anim.SetBool(AnimLeft, true);
            }
        }

        else
        {   
            if (Screen.width > 1500)
            {
                Anim.SetBool(AnimRightTallDevice, true);
            }
            else
            {
                Anim.SetBool(AnimRight, true);
            }
        }

    }

    public void FTUEPlay()
    {
        Anim.SetTrigger("FTUE_Play");
    }

    public void FTUEExit()
    {
        Anim.SetTrigger("FTUE_Exit");
    }

    public void FTUE_StarSplash()
    {
        _gameEvent.Track(175794553);
    }

    public void FTUE_StarFlySky()
    {
        _gameEvent.Track(1454515997);
    }

    public void FTUE_StarExplodePyramid()
    {
        _gameEvent.Track(1052189498);
    }

    [ContextMenu("Hide")]    
    public void Show()
    {
        // Without a preceding Hide the dictionary is empty and nothing changes.
        foreach (var child in backgroundChildren)
        {
            child.Key.layer = child.Value;
        }
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        // Clearing first means a second Hide before Show saves Water as the layer to restore.
        backgroundChildren.Clear();
        ChangeLayerRecusive(this.gameObject, LayerMask.NameToLayer("Water"), backgroundChildren);
    }

    protected Dictionary<GameObject, int> backgroundChildren = new Dictionary<GameObject, int>();
    /// <summary>
    /// Works depth-first, recording each object's layer before changing it; Add throws if an object
    /// is already in the dictionary.
    /// </summary>
    protected void ChangeLayerRecusive(GameObject go, int layer, Dictionary<GameObject, int> dict)
    {
        dict.Add(go, go.layer);
        go.layer = layer;

        for (int i = 0; i < go.transform.childCount; ++i)
        {
            Transform child = go.transform.GetChild(i);
            ChangeLayerRecusive(child.gameObject, layer, dict);
        }
    }
}
