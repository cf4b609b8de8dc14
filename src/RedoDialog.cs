/*
 * Timed offer to redo, with a cost taken from GamePlayConfig.redoConfig. OnShow sets up the cost
 * UI and the close button, then runs the slider from 1 to 0 over the configured time. When the
 * timer runs out, the dialog hides with false. Tapping checks the cost: a currency shortfall
 * pauses the timer and opens the NEC dialog, which is checked again when it closes; a watch-ad
 * cost pauses the timer and shows a reward ad. A free cost, or enough currency, goes straight to
 * PerformAction, which stops the timer and hides with true.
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
using GameMode = LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.InventoryManagement;

using Zenject;
using TMPro;

public class RedoDialog : BaseDialog
{
    [Inject]
    protected GameData _gameData;
    
    [Inject]
    protected LocalizationManager _localization = null;

    [Inject]
    protected GameItemDatabase _itemDatabase = null;
    
    [Inject]
    protected PlayerStorage _playerStorage = null;
    
    [Inject]
    protected DialogManager _dialog = null;
    
    [Inject]
    protected AdvertisementManager _advertisement = null;

    public Slider           sliderTimer;
    
    public Image            imgCostIcon;

    public TextMeshProUGUI  tmpCostLabel;

    Tweener                 tweenTimeCountDown;

    public Button btnClose;

    /// <summary>
    /// Read again from GameData on every access rather than cached.
    /// </summary>
    RedoConfig redoConfig
    {
        get { return _gameData.GetGlobalData<GamePlayConfig>().redoConfig; }
    }
    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        
        SetupUICost();

        btnClose.gameObject.SetActive(redoConfig.isAllowClose);
		
		// Linear countdown; with a time of 10, the slider reads 0.5 after 5 seconds.
		tweenTimeCountDown = DOTween.To(() => 1f, v => sliderTimer.value = v, 0, redoConfig.time)
									.SetEase(Ease.Linear)
			                        .OnComplete(() => 
                                    {
                                        Hide(false);
                                    });

    }

    void SetupUICost()
    {
        GameMode.GameModeCost cost = redoConfig.cost;
        

        // A null cost is shown as free. Any other unlisted cost type leaves the icon and label as
        // they were.
        if (cost == null || cost.Type == GameMode.GameModeCostType.FREE)
        {
            imgCostIcon.gameObject.SetActive(false);
            tmpCostLabel.gameObject.SetActive(false);
        }
        else if (cost.Type == GameMode.GameModeCostType.WATCH_AD)
        {
            imgCostIcon.gameObject.SetActive(true);
            imgCostIcon.sprite = _itemDatabase.GetCurrencyIcon("Icon_Watch_Ads");
            tmpCostLabel.gameObject.SetActive(false);
        }
        else if (cost.Type == GameMode.GameModeCostType.CURRENCY)
        {
            imgCostIcon.gameObject.SetActive(true);
            imgCostIcon.sprite = _itemDatabase.GetCurrencyIcon(cost.CurrencyId);
            tmpCostLabel.gameObject.SetActive(true);
            tmpCostLabel.text = cost.Value.ToString();
        }
		
		// Forces the layout of btnClose's RectTransform to rebuild now so the visibility changes
		// above take effect in this frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(btnClose.GetComponent<RectTransform>());
    }

    public override void OnBackKeyPressed()
    {
        // Back key is ignored unless the config allows closing.
        if (!redoConfig.isAllowClose)
        {
            return;
        }

        Hide(false);
    }

    public void OnTapDoIt()
    {
        CheckCost();
    }

    void CheckCost()
    {
        GameMode.GameModeCost cost = redoConfig.cost;
        if (cost != null && cost.Type == GameMode.GameModeCostType.CURRENCY)
        {
            float c = _playerStorage.GetQuantityForItem(cost.CurrencyId);
            // Both values are truncated to int before comparing; holding 49.9 against a cost of 50
            // gives 49 < 50, so the NEC dialog opens.
            if ((int)c < (int)cost.Value)
            {
                PauseTimer();
                _dialog.Show(Dialogs.NEC, (int)cost.Value, cost.CurrencyId).OnHide((NECDialog.HideArg arg) =>
                {
                    OnHideNEC();
                });
                return;
            }
        }
        else if (cost != null && cost.Type == GameMode.GameModeCostType.WATCH_AD)
        {
            PauseTimer();
            // PerformAction and ResumeTimer are passed as the ad's callbacks, so the timer is
            // either stopped by PerformAction or resumed.
            _advertisement.ShowRewardAd("play_game_ad", PerformAction, ResumeTimer);
            return;
        }

        PerformAction();
    }

    /// <summary>
    /// Resumes first; if the balance now covers the cost, PerformAction stops the timer again,
    /// otherwise the countdown carries on.
    /// </summary>
    void OnHideNEC()
    {
        ResumeTimer();
        GameMode.GameModeCost cost = redoConfig.cost;
        float ua = _playerStorage.GetQuantityForItem(cost.CurrencyId);
        if ((int)ua >= (int)cost.Value)
        {
            PerformAction();
        }
    }

    void PerformAction()
    {
        StopTimer();
        Hide(true);
    }

    void PauseTimer()
    {
        if (tweenTimeCountDown != null)
        {
            tweenTimeCountDown.Pause();
        }
    }

    void ResumeTimer()
    {
        if (tweenTimeCountDown != null)
        {
            tweenTimeCountDown.Play();
        }
    }

    void StopTimer()
    {
        if (tweenTimeCountDown != null)
        {
            // Kill(false) stops without completing, so the timeout's Hide(false) does not also
            // fire.
            tweenTimeCountDown.Kill(false);
        }
    }
}
