/*
 * Turns game events into interstitial ad requests. Start registers the component with the injected
 * event manager. From then on, HandleEvent maps each recognised event ID to one placement string
 * and asks the ads manager to show that ad, making a tracking call only when ShowAd returns true.
 * The end-of-game event closes the play session before its request, and the login event hands the
 * ads manager to AdSystemAdapter as its listener. Unlisted IDs fall through the switch and do
 * nothing.
 */
using UnityEngine;
using LanvaTia.App.Core.Event;
using Jalnodor.Libraries.DarkMatter.Ads;
using Jalnodor.Libraries.DarkMatter;
using Zenject;
using LanvaTia.App.Core.Data;

/// <summary>
/// This class is handles ad action on events.
/// </summary>
/// 
public class AdsViewTracking : MonoBehaviour, IGameEventHandler
{
    [Inject]
    private GameData _gameData;
    [Inject]
    private GameEventManager _eventManager;
    [Inject]
    private AdvertisementManager _adsManager;

    private const string INTERSTITIAL_MAIN_MENU  = "main_menu";
    private const string INTERSTITIAL_PRE_MATCH  = "pre_match";
    private const string INTERSTITIAL_POST_TRICK = "post_trick";
    private const string INTERSTITIAL_POST_ROUND = "post_round";
    private const string INTERSTITIAL_POST_MATCH = "post_match";

    /// <summary>
    /// Several of these IDs hold the same values as constants in CrashlyticsTracking (main menu,
    /// pre-match/start game, score board, end game, login/initialize), so both components react to
    /// the same events.
    /// </summary>
    private const int EVENT_DID_VIEW_MAIN_MENU = -934021290;
    private const int EVENT_DID_VIEW_PRE_MATCH = -2092832947;
    private const int EVENT_SHOW_SCOREBOARD_POST_TRICK = -293790909;
    private const int EVENT_DID_SHOW_SCORE_BOARD = 1626817548;
    private const int EVENT_END_GAME_VIEW = 1991799220;
    private const int EVENT_HANDLE_FIR_LOGIN = 876624579;

    /// <summary>
    /// Listening starts only once Start runs, so events raised before this component starts are not
    /// seen.
    /// </summary>
    void Start ()
    {
        _eventManager.AddListener(this);
    }

    #region IGameEventHandler implementation
    public void HandleEvent (int eventId, object data)
    {
        switch (eventId)
        {
            case EVENT_DID_VIEW_MAIN_MENU:
            // Here data must be a string or null; any other type makes the cast throw
            // InvalidCastException. Only the exact value "main_menu_view" leads to an ad.
            string lastViewMainMenu = (string)data;
			if( lastViewMainMenu == "main_menu_view" ) {
				if( _adsManager.ShowAd (INTERSTITIAL_MAIN_MENU) )
				{
					SendEventTrackingMainMenu ();
				}
			}
            break;

            case EVENT_DID_VIEW_PRE_MATCH:
            if (_adsManager.ShowAd (INTERSTITIAL_PRE_MATCH))
            {
                SendEventTrackingMainGame ();
            }
            break;

            case EVENT_SHOW_SCOREBOARD_POST_TRICK:
            if (_adsManager.ShowAd (INTERSTITIAL_POST_TRICK))
            {
                SendEventTrackingMainGame ();
            }
            break;
            
            case EVENT_DID_SHOW_SCORE_BOARD:
            if (_adsManager.ShowAd (INTERSTITIAL_POST_ROUND))
            {
                SendEventTrackingMainGame ();
            }
            break;
            
            case EVENT_END_GAME_VIEW:
            // The session is ended before the post-match request, so ShowAd runs after the session
            // has been closed.
            _adsManager.EndPlaySession();
            if (_adsManager.ShowAd (INTERSTITIAL_POST_MATCH))
            {
                SendEventTrackingMainGame ();
            }
            break;
			case EVENT_HANDLE_FIR_LOGIN: {
					// This is a static assignment, so it replaces any listener set earlier, for
					// every user of AdSystemAdapter.
					AdSystemAdapter.listener = _adsManager;
                }
                break;
        }
    }
    #endregion

    #region Analytic Tracking
    private void SendEventTrackingMainMenu ()
    {
    }

    private void SendEventTrackingMainGame ()
    {
    }
    #endregion
}
