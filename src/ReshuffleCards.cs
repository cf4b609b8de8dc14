/*
 * Timed offer to reshuffle the hand, configured by the global ReshuffleData. OnShow loads that
 * data, shows the close button if configured, then Show fills the labels and icon and runs the
 * scrollbar countdown; when it runs out, the dialog hides with OnComplete. OnReshuffle stops the
 * timer and hides with OnReshuffle. Between Start and OnDestroy the dialog listens for game
 * events, and an event carrying the layer name "ingame_view" dismisses it. Every hide also sends
 * DISMISS_LAYER to the attached PlayMakerFSM.
 */
using System;
using DG.Tweening;
using Hearts.UI.GenericDialog;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match;
using Zenject;

public class ReshuffleCards : BaseDialog , IGameEventHandler
{
    [Inject]
    private GameData _gameData = null;

    ReshuffleData _reshuffleData;

    [Inject]
    private LocalizationManager _localization = null;

    [Inject]
    private GameEventManager _gameEvent = null;
	
	[Inject]
	private LanvaTia.GameKit.VirtualGoods.GameItemDatabase _itemDatabase = null;

    /// <summary>
    /// Value passed to Hide: OnComplete for a timeout, dismissal or back key, OnReshuffle when the
    /// player accepts.
    /// </summary>
    public enum Type
    {
        OnComplete = 0,
        OnReshuffle = 1
    }

    [SerializeField]
    UnityEngine.UI.Image _sprIcon;

    [SerializeField]
    private Scrollbar  _scrollbarTime;

    [SerializeField]
    TMPro.TextMeshProUGUI _tmpButtonLeft;

    [SerializeField]
    TMPro.TextMeshProUGUI _tmpButtonRight;

    [SerializeField]
    UnityEngine.UI.Button _btnClose;

    [SerializeField]
    UnityEngine.UI.Button _btnReshuffle;

    Tweener               _tweenTimeCountDown;
    public FanView        fanView;
    public PlayerView     playerView;

    public ShuffleCardAnimation shuffleCardAnim;
    public Action _actionReshuffle;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);

        _reshuffleData = _gameData.GetGlobalData<ReshuffleData>();

        // The close button is only ever switched on here, never off.
        if(_reshuffleData.IsShowButtonClose)
        {
            _btnClose.gameObject.SetActive(true);
        }

        Show();
    }

    public override void OnHide(params object[] args)
    {
        base.OnHide(args);
        GetComponent<PlayMakerFSM>().SendEvent("DISMISS_LAYER");
    }

    public override void OnBackKeyPressed()
    {
        Hide(Type.OnComplete);
    }

    public void Dismiss()
    {
        Hide(Type.OnComplete);
    }

    public virtual void Show()
    {
        _tmpButtonLeft.text = _localization.GetString(933998301);
        // Builds the cost followed by ")"; a Cost of 30 gives "30)".
        _tmpButtonRight.text = ((string.Format("{0}", _reshuffleData.Cost))).ToString()+ ")";
		
		_sprIcon.sprite = _itemDatabase.GetCurrencyIcon(_reshuffleData.RewardType);
		
		// Scrollbar size falls linearly from 1 to 0 over the configured Time seconds.
		_tweenTimeCountDown = DOTween.To(() => 1f, v => _scrollbarTime.size = v, 0, _reshuffleData.Time)
									.SetEase(Ease.Linear)
			                        .OnComplete(() => 
                                    {
                                       Hide(Type.OnComplete);
                                    });

        LayoutRebuilder.ForceRebuildLayoutImmediate(_btnReshuffle.GetComponent<RectTransform>());
    }

    public void OnReshuffle()
    {
        // Killing the tween first keeps its OnComplete from hiding the dialog a second time.
        _tweenTimeCountDown?.Kill();
        Hide(Type.OnReshuffle);
    }

    // Use this for initialization
    void Start ()
    {
        _gameEvent.AddListener(this);
    }

    private void OnDestroy()
    {
        _gameEvent.RemoveListener(this);
    }

    /// <summary>
    /// Reacts to one event id only, and dismisses only when its data names the in-game layer.
    /// </summary>
    public void HandleEvent(int eventId, object data)
    {
        if (eventId == -1415593760)
        {
            string layerName = data.ToString();
            if (layerName == "ingame_view")
            {
                Dismiss();
            }
        }
    }
}
