/*
 * Records game events in Crashlytics logs and sets crash-report key/values. Start subscribes the
 * component to the event manager. HandleEvent first calls LogEvent, which writes a log line for
 * every event, and then HandleSpecialEvent, which sets keys for main-menu, game-begin and
 * initialisation events. When the event data is a CardGameManager, the log line holds the elapsed
 * time, game type, round, win condition, difficulty, speed, and per-player total scores and ranks.
 * Any other data is JSON-encoded with TinyJSON, and events with no data log only their name. Event
 * names come from the GameEvent.All.all lookup.
 */
using LanvaTia.App.Core.Event;
using Fabric.Crashlytics;
using System.Collections.Generic;
using TinyJSON;
using System;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.App.Localization;
using static Hearts.AI.CardGameAI;
using System.Text;
using Encoder = TinyJSON.Encoder;
using Zenject;

public class CrashlyticsTracking : UnityEngine.MonoBehaviour
, IGameEventHandler
{
    [Inject]
    private GameEventManager _eventManager;
    [Inject]
    private GameData _gameData;
    [Inject]
    private LocalizationManager _localization;

    private const int EVENT_DID_VIEW_MAIN_MENU = -934021290;
    private const int EVENT_DID_START_GAME = -2092832947;
    private const int EVENT_DID_BEGIN_GAME = -442728045;
    private const int EVENT_DID_END_GAME = 1991799220;
    private const int EVENT_DID_QUIT_GAME = -1067983514;
    private const int EVENT_DID_SHOOT_THE_MOON = -595290066;
    private const int EVENT_DID_SHOW_SCORE_BOARD = 1626817548;
    private const int EVENT_DID_PLAYER_PLAYED_CARD = -1747051674;
    private const int EVENT_DID_INITIALIZE_MAD = 876624579;

    private const int LOCALIZATION_POINT = 762720246;
    private const int LOCALIZATION_POINTS = -404553670;
    private const int LOCALIZATION_ROUND = -536424460;
    private const int LOCALIZATION_ROUNDS = -1703698376;

    /// <summary>
    /// Time.time stamp set by LogSpecialEvent on the start-game event. Until it is set it stays 0,
    /// so durations are counted from app start.
    /// </summary>
    private float _startGame;

	void Start ()
	{
        _eventManager.AddListener (this);
	}

	#region IGameEventHandler implementation

    /// <summary>
    /// LogEvent runs first, so the log line for an event is written before any key/value it sets.
    /// </summary>
    public void HandleEvent (int eventId, object data) 
    {
        LogEvent (eventId, data);
		HandleSpecialEvent (eventId, data);
    }
    
	private void LogEvent (int eventId, object data)
	{
		if (null != data)
		{
            try
            {
                // The cast throws InvalidCastException for data of any other type. The catch below
                // turns that into the JSON-encoded fallback line.
                CardGameManager cardGame = (CardGameManager)data;
                if (false == object.Equals(cardGame, null))
                {
                    float duration = UnityEngine.Time.time - _startGame;
                    string gameTypeName = cardGame.GameTypeId;
                    int roundNumber = cardGame.RoundNumber;
                    string winCondition = GetWinConditionContent(cardGame.EndOfGame);
                    string aiDiff = ((BaseDifficulty)cardGame.Difficult).ToString();
                    GameSpeed speed = _gameData.GetGlobalData<GameSettingData>().gameSpeed;

                    List<int> listScore = getListTotalScore(cardGame);
                    List<int> listRank = getListRank(cardGame);

                    // The lists are flattened by hand with a trailing comma. For example, totals
                    // 10, 5, 0 and 11 give "Score=10,5,0,11,".
                    string strScore = "Score=";
                    foreach (int v in listScore)
                    {
                        strScore += v + ",";
                    }

                    string strRank = "Rank=";
                    foreach (int v in listRank)
                    {
                        strRank += v + ",";
                    }

                    Crashlytics.Log(FormatEvent(eventId, duration, gameTypeName, roundNumber, winCondition, aiDiff, speed,
                                                strScore, strRank));
                }
                else
                {
                    Crashlytics.Log(GetEventName(eventId) + ": " + Encoder.Encode(data, EncoderOptions.Default));
                }
            }
            catch (Exception)
            {
                // Reached when data is not a CardGameManager, or when a property read above
                // throws. The line is the event name followed by the TinyJSON encoding of data.
                Crashlytics.Log(GetEventName(eventId) + ": " + Encoder.Encode(data, EncoderOptions.Default));
            }
		}
		else
		{
            // Events without data log only their name, or an empty line if the ID is not in the
            // name table.
            Crashlytics.Log(GetEventName(eventId));
		}
	}

    /// <summary>
    /// Returns true when a specific formatter logged the event. The start-game case also resets
    /// _startGame, so later durations are measured from that point.
    /// </summary>
    private bool LogSpecialEvent (int eventId, object data)
    {
        switch (eventId)
        {
            case EVENT_DID_START_GAME:
                _startGame = UnityEngine.Time.time;
                LogStartGame (eventId, data);
                return true;
            case EVENT_DID_END_GAME:
                LogEndGame (eventId, data, "game_finish");
                return true;
            case EVENT_DID_QUIT_GAME:
                LogEndGame (eventId, data, "player_quit");
                return true;
            case EVENT_DID_SHOOT_THE_MOON:
                LogShootTheMoon (eventId, data);
                return true;
            case EVENT_DID_SHOW_SCORE_BOARD:
                LogEndRound (eventId, data);
                return true;
            case EVENT_DID_PLAYER_PLAYED_CARD:
                LogCardPlay (eventId, data);
                return true;
            default:
                try
                {
                    // Other events are logged only when they carry non-CardGameManager data that
                    // encodes without throwing. An encoding failure, or CardGameManager data,
                    // returns false and logs nothing.
                    if (null != data && !(data is CardGameManager))
                    {
                        Crashlytics.Log(FormatEvent(eventId, Encoder.Encode(data, EncoderOptions.Default)));
                        return true;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
                return false;
        }
    }

	/// <summary>
	/// An unknown ID gives an empty string rather than throwing, so formatted lines for such IDs
	/// begin with ": ".
	/// </summary>
	private string GetEventName (int eventId)
	{
		string name;
		if (GameEvent.All.all.TryGetValue (eventId, out name))
		{
			return name;
		}
		return string.Empty;
	}

	/// <summary>
	/// Joins the event name and the args as "name: a,b,c", with no comma after the last arg. With
	/// no args it returns the name alone. Each arg is turned into text by string concatenation,
	/// which uses its ToString.
	/// </summary>
	private string FormatEvent (int eventId, params object[] args)
	{
		string format = GetEventName (eventId);

		int length = args.Length;
		if (length > 0)
		{
            format += ": ";
			for (int i = 0; i < length; ++i)
			{
				if (i < length - 1)
				{
					format += args[i] + ",";
				}
				else
				{
					format += args[i];
				}
			}
			
		}
		return format;
	}

	private void LogCardPlay (int eventId, object data)
    {
		Dictionary<string, object> dict = (Dictionary<string, object>)data;
		// data must be a Dictionary<string, object>. The unboxing cast needs "turn_duration" to be
		// a boxed float exactly (a boxed double throws), and "card_play_style" must be a string.
		float duration = (float)dict["turn_duration"];
		string cardPlayStyle = (string)dict["card_play_style"];

        Crashlytics.Log(FormatEvent(eventId, duration, cardPlayStyle));
    }

    /// <summary>
    /// These Log* formatters share one pattern: cast data to CardGameManager (throwing for other
    /// types), measure time since _startGame, and pass the game summary to FormatEvent. They differ
    /// only in which fields they include.
    /// </summary>
    private void LogStartGame (int eventId, object data)
    {
        CardGameManager cardGame = (CardGameManager)data;

        float duration = UnityEngine.Time.time - _startGame;
        string gameTypeName = cardGame.GameTypeId;
        int roundNumber = cardGame.RoundNumber;
        string winCondition = GetWinConditionContent (cardGame.EndOfGame);
        string aiDiff = ((BaseDifficulty)cardGame.Difficult).ToString ();
        GameSpeed speed = _gameData.GetGlobalData<GameSettingData> ().gameSpeed;

        List<int> listScore = getListTotalScore (cardGame);
        List<int> listRank = getListRank (cardGame);

        Crashlytics.Log (FormatEvent (eventId, duration, gameTypeName, roundNumber, winCondition, aiDiff, speed,
            listScore, listRank));
    }

    /// <summary>
    /// The reason string comes first after the event name, so the same end-game line format covers
    /// both a finished match and a player quitting.
    /// </summary>
    private void LogEndGame (int eventId, object data, string reason)
    {
        CardGameManager cardGame = (CardGameManager)data;

        float duration = UnityEngine.Time.time - _startGame;
        string gameTypeName = cardGame.GameTypeId;
        int roundNumber = cardGame.RoundNumber;
        string winCondition = GetWinConditionContent (cardGame.EndOfGame);

        List<int> listScore = getListTotalScore (cardGame);
        List<int> listRank = getListRank (cardGame);

        Crashlytics.Log (FormatEvent (eventId, reason, duration, gameTypeName, roundNumber, winCondition, listScore, listRank));
    }

    private void LogEndRound (int eventId, object data)
    {
        CardGameManager cardGame = (CardGameManager)data;

        float duration = UnityEngine.Time.time - _startGame;
        string gameTypeName = cardGame.GameTypeId;
        int roundNumber = cardGame.RoundNumber;
        string winCondition = GetWinConditionContent (cardGame.EndOfGame);

        List<int> listScore = getListTotalScore (cardGame);
        List<int> listRank = getListRank (cardGame);

        Crashlytics.Log (FormatEvent (eventId, duration, gameTypeName, roundNumber, winCondition,listScore, listRank));
    }

    private void LogShootTheMoon (int eventId, object data)
    {
        CardGameManager cardGame = (CardGameManager)data;

        float duration = UnityEngine.Time.time - _startGame;
        string gameTypeName = cardGame.GameTypeId;
        int roundNumber = cardGame.RoundNumber;
        string winCondition = GetWinConditionContent (cardGame.EndOfGame);

        List<int> listScore = getListTotalScore (cardGame);
        List<int> listRank = getListRank (cardGame);

        Crashlytics.Log (FormatEvent (eventId, duration, gameTypeName, roundNumber, winCondition, listScore, listRank));
    }

    /// <summary>
    /// One rank per player, in Players order, taken from RoundScore by the player's team. Players
    /// who share a team therefore get the same rank. The capacity of 4 is only an initial size.
    /// </summary>
    private List<int> getListRank (CardGameManager data)
    {
        List<int> listRank = new List<int> (4);
        int playerCount = data.Players.Count;
        TrickPlayer player = null;
        int rank = 0;
        for (int i = 0; i < playerCount; ++i)
        {
            player = data.Players [i];
            rank = data.RoundScore.GetRank (player.Team);
            listRank.Add (rank);
        }
        return listRank;
    }

    /// <summary>
    /// Same per-player walk as getListRank, but it reads each team's score for one given round.
    /// </summary>
    private List<int> getListScore (CardGameManager data, int roundNumber)
    {
        List<int> listScore = new List<int> (4);
        int playerCount = data.Players.Count;
        TrickPlayer player = null;
        int score = 0;
        for (int i = 0; i < playerCount; ++i)
        {
            player = data.Players [i];
            score = data.RoundScore.GetScore (player.Team, roundNumber);
            listScore.Add (score);
        }
        return listScore;
    }

    /// <summary>
    /// Per-player cumulative score, taken from RoundScore by team, in Players order.
    /// </summary>
    private List<int> getListTotalScore (CardGameManager data)
    {
        List<int> listScore = new List<int> (4);
        int playerCount = data.Players.Count;
        TrickPlayer player = null;
        int score = 0;
        for (int i = 0; i < playerCount; ++i)
        {
            player = data.Players [i];
            score = data.RoundScore.GetTotalScore (player.Team);
            listScore.Add (score);
        }
        return listScore;
    }

	private void HandleSpecialEvent (int eventId, object data)
	{
		switch (eventId) {
		case EVENT_DID_VIEW_MAIN_MENU:
                string name = (string)data;
                // Key/values set here are attached to later crash reports, and each call
                // overwrites the previous value for that key. For this event, data must be a
                // string.
                Crashlytics.SetKeyValue("location", name);
			break;
		case EVENT_DID_BEGIN_GAME:
                CardGameManager cardGame = (CardGameManager)data;

                string gameTypeName = cardGame.GameTypeId;
                string winCondition = GetWinConditionContent (cardGame.EndOfGame);
                string aiDiff = ((BaseDifficulty)cardGame.Difficult).ToString ();
                string speed = _gameData.GetGlobalData<GameSettingData> ().gameSpeed.ToString ();

                // For this event, data must be a CardGameManager. These keys describe the game in
                // progress until the next game-begin event replaces them.
                Crashlytics.SetKeyValue("game_round", cardGame.RoundNumber.ToString());
                Crashlytics.SetKeyValue("game_type", gameTypeName);
                Crashlytics.SetKeyValue("win_condition", winCondition);
                Crashlytics.SetKeyValue("ai_difficult", aiDiff);
                Crashlytics.SetKeyValue("game_speed", speed);
			break;
		case EVENT_DID_INITIALIZE_MAD:
                // The user ID is read from the DarkMatter singleton when the initialisation event
                // arrives.
                Crashlytics.SetUserIdentifier(Jalnodor.Libraries.DarkMatter.DarkMatter.Instance.userID);
			break;
		}
	}
    #region Analytic utilities
    /// <summary>
    /// Same label rule as in AnalyticTracking, with the unit text taken from localization keys. A
    /// count of 0 or 1 uses the singular key and any other count the plural one. For example, Score
    /// 3 gives "3 " plus the localized plural word for points.
    /// </summary>
    private string GetWinConditionContent (EndOfGameConfig config)
    {
        int value = config.value;
        string text = string.Empty;

        if (config.winCondition == EndOfGameConfig.WinCondition.Score)
        {
            if (config.value == 0 || config.value == 1)
            {
                text = _localization.GetString(LOCALIZATION_POINT);
            }
            else
            {
                text = _localization.GetString(LOCALIZATION_POINTS);
            }
        }
        else if (config.winCondition == EndOfGameConfig.WinCondition.Round)
        {
            if (config.value == 0 || config.value == 1)
            {
                text = _localization.GetString(LOCALIZATION_ROUND);
            }
            else
            {
                text = _localization.GetString(LOCALIZATION_ROUNDS);
            }
        }

        return string.Format("{0} {1}", value.ToString(), text);
    }
    #endregion
	#endregion
}
