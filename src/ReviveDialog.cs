/*
 * Timed revive offer. OnShow takes an optional score from its arguments, fills the localized text,
 * cost and icon, and starts a countdown that hides with Denied. Accepting with enough currency
 * stops the timer and hides with Accepted. A shortfall pauses the timer and opens the NEC dialog;
 * OnHideNEC checks the balance again when that dialog closes.
 */
using DG.Tweening;
using Hearts.UI.GenericDialog;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

public class ReviveDialog : BaseDialog
{

    [SerializeField]
    UnityEngine.UI.Image _sprIcon;

    [SerializeField]
    private Scrollbar _scrollbarTime;

    [SerializeField]
    TMPro.TextMeshProUGUI _tmpContent;

    [SerializeField]
    TMPro.TextMeshProUGUI _tmpButtonLeft;
    
    [SerializeField]
    TMPro.TextMeshProUGUI _tmpButtonRight;

    [SerializeField]
    UnityEngine.UI.Button _btnClose;

    [Inject]
    GameData _gameData = null;

    [Inject]
    LocalizationManager _localization = null;

    [Inject]
    GameItemDatabase _itemDatabase = null;

    [Inject]
    PlayerStorage _playerStorage = null;

    [Inject]
    DialogManager _dialog = null;

    public enum Respone
    {
        Accepted,
        Denied
    }

    /// <summary>
    /// Fetched from GameData on each access, so all reads see the current config.
    /// </summary>
    ReviveConfig Revive { get { return _gameData.GetGlobalData<ReviveConfig>(); } }

    Tweener _tweenTimeCountDown;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        int score = 0;
        if(args != null && args.Length > 0)
        {
            // args[0] must be a boxed int for this cast; with no arguments the score stays 0.
            score = (int)args[0];
        }

        if(Revive.isAllowClose)
        {
            _btnClose.gameObject.SetActive(true);
        }
        _tmpContent.text = string.Format(_localization.GetString(-564892973), score);
        _tmpButtonLeft.text = _localization.GetString(933998301);
        // A cost of 50 gives "50 )".
        _tmpButtonRight.text = string.Format("{0} )",Revive.cost);
        _sprIcon.sprite = _itemDatabase.GetCurrencyIcon(Revive.currency);
        _tweenTimeCountDown = DOTween.To(() => 1f, v => _scrollbarTime.size = v, 0, Revive.time)
                                 .SetEase(Ease.Linear)
                                 .OnComplete(() => { Hide(Respone.Denied); });
    }

        public override void OnBackKeyPressed()
    {
        Hide(Respone.Denied);
    }

    public void OnTapDoIt()
    {
        // The balance is truncated to int before comparing against the cost.
        int quantity = (int)_playerStorage.GetQuantityForItem(Revive.currency);
        if (quantity < Revive.cost)
        {
            if(_tweenTimeCountDown != null)
            {
                _tweenTimeCountDown.Pause();
            }
            _dialog.Show(Dialogs.NEC, Revive.cost, Revive.currency).OnHide<NECDialog.HideArg>(OnHideNEC);
        }
        else
        {
            if(_tweenTimeCountDown != null)
            {
                _tweenTimeCountDown.Kill();
            }
            Hide(Respone.Accepted);
        }
    }

    public void OnTapClose()
    {
        Hide(Respone.Denied);
    }

    /// <summary>
    /// After the NEC dialog closes, accepts if the balance now covers the cost; otherwise the
    /// paused countdown resumes.
    /// </summary>
    public void OnHideNEC(NECDialog.HideArg arg)
    {
        int quantity = (int)_playerStorage.GetQuantityForItem(Revive.currency);
        if(quantity >= Revive.cost)
        {
            Hide(Respone.Accepted);
        }
        else if(_tweenTimeCountDown != null)
        {
            _tweenTimeCountDown.Play();
        }
    }
}
