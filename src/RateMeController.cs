/*
 * Rate-the-app dialog. Start loads the per-profile RateMeData and the global RateMeConfig, and
 * each button updates the stored state, saves the profile and hides the dialog.
 */
using Hearts.UI.GenericDialog;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;

public class RateMeController : BaseDialog
{

    [Inject]
    private GameData _gameData = null;

    [Inject]
    private AnalyticManager _analytic = null;

    private RateMeData _rateData;

    private RateMeConfig _rateConfig;

    // Use this for initialization
    void Start ()
    {
        // The button handlers below use these fields, so they depend on Start having run.
        _rateData = _gameData.GetProfileData<RateMeData>();
        _rateConfig = _gameData.GetGlobalData<RateMeConfig>();
    }

    public bool IsShowDialog()
    {
        return _gameData.IsShowRateMe();
    }

    public void OnLater()
    {
        // Clears the stored state instead of recording a choice.
        _rateData.Reset();
        _gameData.SaveProfileData();
        Hide();
    }

    public void OnRate()
    {
        _rateData.state = RateMeData.State.HasRated;
        // The profile is saved before the store page opens, so the rated state is stored before
        // the app loses focus.
        _gameData.SaveProfileData();
        Application.OpenURL(_rateConfig.storeUrl);
        Hide();
    }

    public void OnNoThanks()
    {
        _rateData.state = RateMeData.State.UserCancel;
        _gameData.SaveProfileData();
        Hide();
    }
}
