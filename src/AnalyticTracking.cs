/*
 * Converts game events into analytics calls. Start subscribes the component to the event manager.
 * HandleEvent then hands every event to TrackingButton and afterwards to TrackingSession.
 * TrackingButton deals with menu, scoreboard and ad-prompt events itself, and always forwards the
 * same event to TrackingSettingButton and TrackingRateDialogButton. Each tracker matches the ID in
 * its own switch and sends a category, an action and, for settings, a new and an old value to
 * AnalyticManager.SendAnalyticsEvent. An ID that none of the switches lists produces no call.
 */
using UnityEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Analytic;
using Zenject;
using System.Collections.Generic;
using static Hearts.AI.CardGameAI;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;
using System;

public class AnalyticTracking : MonoBehaviour, IGameEventHandler
{
    [Inject]
    private GameEventManager _eventManager;
    [Inject]
    private AnalyticManager _analyticManager;

    private const int EVENT_DID_VIEW_MAIN_MENU = -1429571503;
    private const int EVENT_SHOW_UI_SCOREBOARD = -1706259883;
    private const int EVENT_SHOW_UI_SCOREBOARD_POST_TRICK = 1797843478;
    private const int EVENT_DID_TOUCH_WATCH_AD = 442802623;
    private const int EVENT_DID_TOUCH_NOT_NOW = -1349183511;

    private const int EVENT_RATE_ME_DID_TOUCH_LATER = 722204503;
    private const int EVENT_RATE_ME_DID_TOUCH_NO = -1986783488;
    private const int EVENT_RATE_ME_DID_TOUCH_RATE = -716196093;

    private const int EVENT_SETTING_DIFFICULT_CHANGED = -543619332;
    private const int EVENT_SETTING_GAME_SPEED_CHANGED = 686664806;
    private const int EVENT_SETTING_GAME_TYPE_CHANGED = -393452741;
    private const int EVENT_SETTING_MUSIC_BUTTON = -170028932;
    private const int EVENT_SETTING_RESTORE_PURCHASE = -600700256;
    private const int EVENT_SETTING_SOUND_BUTTON = -596280750;
    private const int EVENT_SETTING_WIN_CONDITION = -68944726;
    private const int EVENT_DID_TOUCH_SUPPORT = 1428755714;
    private const int EVENT_DID_TOUCH_RULE_BOOK = -1255305494;
    private const int EVENT_SETTING_CARD_THEME_BUTTON = 1490476006;
    private const int EVENT_SETTING_QUIT_BUTTON = -1269423125;
    private const int EVENT_SETTING_TOS_BUTTON = 1157834707;
    private const int EVENT_SETTING_PRIVACY_BUTTON = -2139158441;

    private const int EVENT_SESSION_MAIN_MENU = -52765251;
    
    void Start ()
    {
        _eventManager.AddListener (this);
    }
    
    #region IGameEventHandler implementation
    /// <summary>
    /// Each event passes through every tracker. All the constants have distinct values, so a given
    /// ID matches a case in at most one of the switches.
    /// </summary>
    public void HandleEvent (int eventId, object data)
    {
        TrackingButton (eventId, data);
        TrackingSession (eventId, data);
    }
    #endregion

    private void TrackingButton (int eventID, object data)
    {
        string name = string.Empty;

        switch (eventID)
        {
            // Each of these cases sends one event at once, using the name as the category and an
            // action label. The remaining three arguments are empty, and the extra-values array
            // has no elements.
            case EVENT_DID_VIEW_MAIN_MENU:
                name = "morfu";
                _analyticManager.SendAnalyticsEvent (name, "launch", string.Empty, string.Empty, string.Empty, new string[0]);
                break;
            case EVENT_SHOW_UI_SCOREBOARD:
                name = "mrdr";
                _analyticManager.SendAnalyticsEvent (name, "next button", string.Empty, string.Empty, string.Empty, new string[0]);
                break;
            case EVENT_SHOW_UI_SCOREBOARD_POST_TRICK:
                name = "mrdr";
                _analyticManager.SendAnalyticsEvent (name, "view scoreboard", string.Empty, string.Empty, string.Empty, new string[0]);
                break;
            case EVENT_DID_TOUCH_WATCH_AD:
                name = "iadr";
                _analyticManager.SendAnalyticsEvent (name, "watch ad", string.Empty, string.Empty, string.Empty, new string[0]);
                break;
            case EVENT_DID_TOUCH_NOT_NOW:
                name = "iadr";
                _analyticManager.SendAnalyticsEvent (name, "not now", string.Empty, string.Empty, string.Empty, new string[0]);
                break;
        }

        // These calls run for every event, including the ones handled above; their own switches
        // ignore IDs they do not list.
        TrackingSettingButton (eventID, data);
        TrackingRateDialogButton (eventID, data);
    }

    /// <summary>
    /// An empty action works as the "no match" marker. Only the three rate-dialog IDs set it, and
    /// only then is an event sent, under the fixed "rmdr" category.
    /// </summary>
    private void TrackingRateDialogButton (int eventID, object data)
    {
        string action = string.Empty;
        string name = "rmdr";

        switch (eventID)
        {
            case EVENT_RATE_ME_DID_TOUCH_LATER:
                action = "later";
                break;
            case EVENT_RATE_ME_DID_TOUCH_NO:
                action = "no thanks";
                break;
            case EVENT_RATE_ME_DID_TOUCH_RATE:
                action = "rate game";
                break;
        }

        if (!string.IsNullOrEmpty (action))
        {
			// Unlike the button events, this call passes a one-element array holding an empty
			// string, not an empty array.
			_analyticManager.SendAnalyticsEvent (name, action, string.Empty, string.Empty, string.Empty, new string[]{ string.Empty });
        }
    }

    /// <summary>
    /// Most cases only choose an action label, and one shared send after the switch attaches new
    /// and old values from data. The win-condition case sends its own event because its data has a
    /// different shape.
    /// </summary>
    private void TrackingSettingButton (int eventID, object data)
    {
        string category = "si";
        string action = string.Empty;

        switch (eventID)
        {
            case EVENT_SETTING_DIFFICULT_CHANGED:
                action = "difficulty_setting";
                break;
            case EVENT_SETTING_GAME_SPEED_CHANGED:
                action = "game_speed";
                break;
            case EVENT_SETTING_GAME_TYPE_CHANGED:
                action = "game_type_setting";
                break;
            case EVENT_SETTING_MUSIC_BUTTON:
                action = "music_toggle";
                break;
            case EVENT_SETTING_RESTORE_PURCHASE:
                action = "restore_purchases";
                break;
            case EVENT_SETTING_SOUND_BUTTON:
                action = "sound_toggle";
                break;
            case EVENT_SETTING_WIN_CONDITION:
                {
					action = "win_condition_setting";

                    // For this event, data must be a Dictionary<string, object> whose "newValue"
                    // and "oldValue" entries are EndOfGameConfig. A wrong type or a missing key
                    // throws.
                    Dictionary<string, object> dict = (Dictionary<string, object>)data;
					string newValue = GetWinConditionContent((EndOfGameConfig)dict["newValue"]);
					string oldValue = GetWinConditionContent((EndOfGameConfig)dict["oldValue"]);

                    _analyticManager.SendAnalyticsEvent (category, action, string.Empty, string.Empty, newValue, new string[]{ oldValue });
                    // Clearing the action stops the shared send below, which would otherwise send
                    // a second event and cast data to the wrong dictionary type.
                    action = string.Empty;
                }
                break;
            case EVENT_DID_TOUCH_SUPPORT:
                action = "support";
                break;
            case EVENT_DID_TOUCH_RULE_BOOK:
                action = "rules";
                break;
            case EVENT_SETTING_CARD_THEME_BUTTON:
                action = "card_theme_toggle";
                break;
            case EVENT_SETTING_QUIT_BUTTON:
                action = "quit_game";
                break;
            case EVENT_SETTING_TOS_BUTTON:
                action = "term_of_service";
                break;
            case EVENT_SETTING_PRIVACY_BUTTON:
                action = "privacy_policy";
                break;
        }

        if (!string.IsNullOrEmpty (action))
        {
            // For the other setting actions, data must be null or a Dictionary<string, string>. A
            // null dictionary gives empty new and old values. A non-null one must hold both keys,
            // or the indexer throws KeyNotFoundException.
            Dictionary<string, string> dict = (Dictionary<string, string>)data;
            string newValue = (null == dict || object.Equals (dict, null)) ? string.Empty : dict["newValue"];
            string oldValue = (null == dict || object.Equals (dict, null)) ? string.Empty : dict["oldValue"];
            _analyticManager.SendAnalyticsEvent (category, action, string.Empty, string.Empty, newValue, new string[]{ oldValue });
        }
    }

    private void TrackingSession (int eventID, object data)
    {
        switch (eventID)
        {
            case EVENT_SESSION_MAIN_MENU:
                break;
        }
    }

    #region Analytic utilities
    /// <summary>
    /// Builds a readable label from the count and its unit. For example, Score 1 gives "1 Point",
    /// Score 5 gives "5 Points" and Round 0 gives "0 Round". Any other win condition leaves the
    /// text empty, so 5 gives "5 " with a trailing space.
    /// </summary>
    private string GetWinConditionContent (EndOfGameConfig config)
    {
        int value = config.value;
        string text = string.Empty;

        if (config.winCondition == EndOfGameConfig.WinCondition.Score)
        {
            if (config.value == 0 || config.value == 1)
            {
                text = "Point";
            }
            else
            {
                text = "Points";
            }
        }
        else if (config.winCondition == EndOfGameConfig.WinCondition.Round)
        {
            if (config.value == 0 || config.value == 1)
            {
                text = "Round";
            }
            else
            {
                text = "Rounds";
            }
        }

        return string.Format ("{0} {1}", value.ToString (), text);
    }
    #endregion
}
