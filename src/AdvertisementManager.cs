/*
 * Connects the game to the MoPub ad plugin. It shows interstitials and rewarded videos, sends
 * start and end tracking events, and meters a daily allowance of ad play sessions kept in profile
 * data. Profile loading must happen before the session and reward methods run, because it fills
 * the cached view, config and inventory they read. A rewarded request either plays at once or
 * waits on a flag until the plugin reports loading with a video ready. Plugin callbacks settle the
 * pending request by running the stored success or failure callback and then clearing both.
 */
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using Jalnodor.Libraries.DarkMatter;
using Jalnodor.Libraries.DarkMatter.Ads;
using System;
using Zenject;
using Facebook.Unity;
using LanvaTia.App.Core.Event;
using Hearts.UI.GenericDialog;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// This define what should happen when receiving the ad request.
/// </summary>
public class AdvertisementManager : AbstractGameSystem, IAdSystemListener
{
#pragma warning disable 0649
    [Inject]
    protected GameData _gameData;
    [Inject]
    protected DialogManager _dialogManager;
    [Inject]
    protected GameEventManager _eventManager;
#pragma warning restore 0649

    private AdsViewData _adsView;
    private AdsConfig _adsConfig;
    private PlayerInventory _inventory;
    /// <summary>
    /// Set when a rewarded video was requested while none was ready; onAdLoading then shows it and
    /// clears the flag.
    /// </summary>
    private bool _shouldShowVid;
    /// <summary>
    /// Outcome callbacks for the pending rewarded request. Both are cleared together after either
    /// runs, so each callback fires at most once per request.
    /// </summary>
    private Action _adViewCallback;
    private Action _adFailCallback;
    private string _placement;
    private const float _waitDurationBeforeGiveReward = 2f; 
    private List<IAdvertisementListener> _listeners = new List<IAdvertisementListener>();
    public bool adReadyEditor = true;
    public bool AdReady
    {
        get
        {
            return AdSystemPluginMoPub.adReady;
        }
    }

    public bool IsRewardedAdsReady()
    {
        return AdSystemPluginMoPub.rewardedVideoAdReady;
    }

    public bool IsRewardedAdsReady(string placement)
    {
        // A placement is ready only when its manifest enabled flag is true and the plugin also has
        // a rewarded video loaded.
        var isEnable = Manifest.Instance.GetValue<bool>(false, "morefunadapi", "placements", placement, "control", "enabled");
        if (isEnable)
        {
            return AdSystemPluginMoPub.rewardedVideoAdReady;
        }
        return false;
    }

    public bool RemovedAd
    {
        get
        {
            // Reads the inventory cached by OnProfileLoaded, so profile data must be loaded first.
            return _inventory.CheckPurchaseItem("remove_advertise");
        }
    }

    void Start()
    {
        _gameData.OnProfileDataLoaded += OnProfileLoaded;
        // Clearing default data reloads only the global config; the profile-side caches keep their
        // values.
        _gameData.OnDefaultDataCleared += OnReloadData;
    }

    private void OnReloadData()
    {
        _adsConfig = _gameData.GetGlobalData<AdsConfig>();
    }

    private void OnProfileLoaded()
    {
        _adsView = _gameData.GetProfileData<AdsViewData>();
        _adsConfig = _gameData.GetGlobalData<AdsConfig>();
        _inventory = _gameData.GetProfileData<PlayerInventory>();
        // The enable flag follows the config on every load. The session count is refilled only on
        // the first check of a new day, so the remaining sessions survive restarts within that
        // day.
        _adsView.adSessionData.enable = _adsConfig.adPlaySession.enable;

        if (_adsView.CheckingUpdateForNewSession())
        {
            _adsView.adSessionData.playSession = _adsConfig.adPlaySession.playSession;
        }

        _gameData.SaveProfileData();
    }

    public bool ShowAd(string placement)
    {
        if (RemovedAd)
        {
            return false;
        }

        if (AdSystemPluginMoPub.adReady)
        {
            AdSystemPluginMoPub.Instance.showInterstitial(placement);
            return true;
        }

        return false;
    }

    public void ShowRewardAd(string placement, Action callback, Action failCallback)
    {
        _adViewCallback = callback;
        _adFailCallback = failCallback;
        _placement = placement;

        if (AdSystemPluginMoPub.rewardedVideoAdReady)
        {
            // Cleared so that a later onAdLoading does not show a second video for this request.
            _shouldShowVid = false;
            AdSystemPluginMoPub.Instance.showRewardedVideo(placement);
            SendTrackingEventStartWatchVideoAd();
        }
        else
        {
            // No video yet, so the request is remembered and shown from onAdLoading once a video
            // is ready.
            _shouldShowVid = true;
        }
    }

    /// <summary>
    /// Ads removed, sessions disabled, or no rewarded video available to earn more sessions all let
    /// play go ahead; otherwise at least one session must remain.
    /// </summary>
    public bool CheckAvailablePlaySession()
    {
        if (RemovedAd)
        {
            return true;
        }

        if (!_adsView.adSessionData.enable)
        {
            return true;
        }

        if (!AdSystemPluginMoPub.rewardedVideoAdReady)
        {
            return true;
        }

        return _adsView.adSessionData.playSession > 0;
    }

    public void EndPlaySession()
    {
        _adsView.adSessionData.playSession--;
        // Clamps at zero: 0 becomes -1 and then 0, so the count never goes negative.
        _adsView.adSessionData.playSession = Mathf.Max(0, _adsView.adSessionData.playSession);
        _gameData.SaveProfileData();
    }

    /// <summary>
    /// Waits one second of scaled game time, then grants the reward as if the plugin had reported
    /// it.
    /// </summary>
    private IEnumerator WaitAndGiveReward()
    {
        yield return new WaitForSeconds(1f);
        RewardSuccess();
    }

    #region IAdSystemListener
    public void onAdLoading(string placement)
    {
        if (AdSystemPluginMoPub.rewardedVideoAdReady && _shouldShowVid)
        {
            AdSystemPluginMoPub.Instance.showRewardedVideo(_placement);
            _shouldShowVid = false;
            SendTrackingEventStartWatchVideoAd();
        }
    }

    public void onAdReady(string placement)
    {
    }

    public void onAdShown(string placement)
    {
        Dictionary<string, object> trackParams = new Dictionary<string, object>();
        trackParams.Add("type", "interstitial");
        _eventManager.Track(GameEvent.SHOWN_ADS, trackParams);
    }

    public void onAdDismissed(string placement)
    {
        // A dismissal sends end events for both ad types with status watched, whichever kind was
        // shown.
        SendTrackingEventFinishWatchInterstitialAd("watched");
        SendTrackingEventFinishWatchVideoAd("watched");
        _listeners.ForEach(l => l.OnRewardedVideoAdDismissed());
    }

    public void onAdError(string placement, string errorReason)
    {
        SendTrackingEventFinishWatchInterstitialAd("failed_to_load");
        SendTrackingEventFinishWatchVideoAd("failed_to_load");
        // An error counts as a failed reward request and runs the pending failure callback.
        RewardFailed();
    }

    public void onAdRewarded(string placement, string rewardLabel, int rewardAmount)
    {
        RewardSuccess();
    }
    #endregion
    protected void RewardFailed()
    {
        _shouldShowVid = false;
        if (_adFailCallback != null)
        {
            _adFailCallback();
        }

        _adFailCallback = null;
        _adViewCallback = null;
    }

    protected void RewardSuccess()
    {
        // Each reward adds rewardSession to the remaining count; for example, 0 left plus a
        // rewardSession of 2 gives 2, which is saved at once.
        _adsView.adSessionData.playSession += _adsConfig.adPlaySession.rewardSession;
        _gameData.SaveProfileData();
        _shouldShowVid = false;
        if (_adViewCallback != null)
        {
            _adViewCallback();
        }

        _adViewCallback = null;
        _adFailCallback = null;
    }

    void SendTrackingEventStartWatchVideoAd()
    {
        Dictionary<string, object> trackParams = new Dictionary<string, object>();
        trackParams.Add("type", "incentivized");
        _eventManager.Track(GameEvent.SHOWN_ADS, trackParams);
    }

    void SendTrackingEventFinishWatchVideoAd(string status)
    {
        Dictionary<string, object> trackParams = new Dictionary<string, object>();
        trackParams.Add("status", status);
        trackParams.Add("type", "incentivized");

        _eventManager.Track(GameEvent.END_ADS, trackParams);
    }

    void SendTrackingEventFinishWatchInterstitialAd(string status)
    {
        Dictionary<string, object> trackParams = new Dictionary<string, object>();
        trackParams.Add("status", status);
        trackParams.Add("type", "interstitial");

        _eventManager.Track(GameEvent.END_ADS, trackParams);
    }
}

/// <summary>
/// playSession is the count restored on each new day, rewardSession is the count added per granted
/// reward, and enable is copied into profile data on every load.
/// </summary>
public class AdPlaySessionConfig
{
    public bool enable;
    public int playSession;
    public int rewardSession;
}

[Manifest]
[DontSave]
public class AdsConfig : IGlobalData
{
    public AdPlaySessionConfig adPlaySession;
}
