/*
 * Turns match, round, card and reshuffle events into analytics events. After registering on Start,
 * HandleEvent routes each event id to a Track method that casts the payload (a CardGameManager, a
 * dictionary or a card list) and sends a short-named event. Match and round durations come from
 * Time.time stamps kept in startMatch and startRound: the start events set them and the matching
 * end events read them. Per-player scores and ranks are read in Players order, with index 0
 * treated as the local player.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.StarMap;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core.Analytic;
using LanvaTia.CardEngine;
using Zenject;

public class IngameTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler
{
	#region Setup 
	[Inject] private GameEventManager _eventManager;
	[Inject] private AnalyticManager _analyticManager;
	[Inject] private StarMapSystem _starmap;
	[Inject] private GameData _gameData;
	[Inject] private PlayerStorage _playerStorage;
	[Inject] private LanvaTia.App.Localization.LocalizationManager _localization;

	void Start () {
		_eventManager.AddListener(this);
	}
	
	public void HandleEvent (int eventId, object data)
	{
		switch (eventId)
        {
			case EventId.START_GAME:
				TrackStartGame(data);
				break;
			// Resign events are received but not tracked.
			case EventId.RESIGN:
			
				break;
			case EventId.FINISH_GAME:
				TrackEndGame(data, "game_finish");
				break;
			// Quitting is tracked like a finished match; only the reason string differs.
			case EventId.ON_PLAYER_QUIT:
				TrackEndGame(data, "player_quit");
				break;
		
			case EventId.SHOOT_THE_MOON:
				TrackShootTheMoon(data);
			break;
			case EventId.START_ROUND:
				TrackStartRound(data);
			break;
			case EventId.PASS_CARDS:
				TrackPassCard(data);
			break;
			case EventId.END_ROUND:
				TrackEndRound(data);
			break;
			case EventId.CARD_PLAY:
				TrackCardPlay(data);
			break;
			case EventId.RESHUFFLE:
				TrackReshuffle(data);
			break;
			case EventId.ROUND_EXTENSION:
				TrackRoundExtension(data);
			break;
		}
	}
	#endregion

	#region Actions

	/// <summary>
	/// The payload dictionary must hold a float duration, a string style and a CardView; the direct
	/// casts throw if a key is missing or has another type.
	/// </summary>
	void TrackCardPlay(object data)
	{
		Dictionary<string, object> temp = (Dictionary<string, object>)data;
		float time = (float) temp["turn_duration"] ;
		string cardPlayStyle = (string) temp["card_play_style"] ;
		CardView cardView = (CardView) temp["card_view"] ;
		_analyticManager.SendAnalyticsEvent("cp", cardPlayStyle, string.Empty, string.Empty, time, cardView.Card.Emoji);
	}

	/// <summary>
	/// Payloads that are not dictionaries are ignored rather than cast.
	/// </summary>
	void TrackReshuffle (object data)
	{
		if(data is Dictionary<string, object>)
		{
			Dictionary<string, object> temp = data as Dictionary<string, object>;
			float averageRank = (float) temp["average_rank"] ;
			bool reshuffled = (bool) temp["reshuffled"] ;
			_analyticManager.SendAnalyticsEvent("resh", string.Empty, string.Empty, string.Empty, averageRank, reshuffled);
		}
	}

	void TrackRoundExtension (object data)
	{
		if(data is Dictionary<string, object>)
		{
			Dictionary<string, object> temp = data as Dictionary<string, object>;
			int scoreToWin = (int) temp["score_to_win"] ;
			int playerRank = (int) temp["player_rank"] ;
			int roundNumber = (int) temp["round_number"] ;
			_analyticManager.SendAnalyticsEvent("roex", string.Empty, string.Empty, string.Empty, scoreToWin, playerRank, roundNumber);
		}
	}
	
	/// <summary>
	/// Time.time at the last START_GAME. It stays 0 until then, so an end event before any start
	/// reports the time since launch.
	/// </summary>
	float startMatch;
	void TrackStartGame (object data)
	{
		CardGameManager cardGameManager = (CardGameManager) data;

		string gameType = cardGameManager.GameTypeId;
		string endOfGame = GetWinConditionContent(cardGameManager.EndOfGame);
		// Casts Difficult to the AI difficulty enum so that ToString yields the enum name rather
		// than a number.
		string difficult =  ((Hearts.AI.CardGameAI.BaseDifficulty)cardGameManager.Difficult).ToString();
		GameSpeed gameSpeed = _gameData.GetGlobalData<GameSettingData>().gameSpeed;
		
		int totalStarMap = _starmap.GetTotalStarEver();
		_analyticManager.SendAnalyticsEvent("ms", gameType, string.Empty, string.Empty, totalStarMap, gameSpeed);
		// Stamped after the event is sent, for TrackEndGame's duration.
		startMatch = Time.time;
	}
	
	void TrackEndGame (object data, string reason)
	{
		// Null payloads and payloads that are not a CardGameManager end tracking without sending
		// anything.
		if(ReferenceEquals(data, null))
            return;
		CardGameManager gameManagerData = data as CardGameManager;

		if(ReferenceEquals(gameManagerData, null))
            return;
		float timeSpent = Time.time - startMatch;
		string gameType = gameManagerData.GameTypeId;
		int numberOfRound = gameManagerData.RoundNumber;

		List<int> totalScore = getListTotalScore(gameManagerData);
		string endOfGame = GetWinConditionContent(gameManagerData.EndOfGame);
		List<int> rank = GetListRank(gameManagerData);

		//Opponent reward data
		List<TrickPlayer> validOpponents = gameManagerData.Players.Where(x => !string.IsNullOrEmpty(x.EnemyRewardId)).ToList();
		string whatOpponentReward = string.Empty;
		if(validOpponents.Count > 0)
			whatOpponentReward = validOpponents.Select(x => x.EnemyRewardId).Aggregate((s1, s2) => s1 + "," + s2);

		//find opponent lower than player
		TrickPlayer playerInfo = gameManagerData.Players[0];
		int playerRank = gameManagerData.RoundScore.GetRank(playerInfo.Team);
		// Keeps opponents with a reward id whose rank value is greater than the player's; with the
		// player at rank 2, only opponents at rank 3 or 4 qualify.
		List<TrickPlayer> playerLowerOpponents = gameManagerData.Players.Where(x => x != playerInfo && playerRank < gameManagerData.RoundScore.GetRank(x.Team) && !string.IsNullOrEmpty(x.EnemyRewardId)).ToList();
		string whatLowOpponentReward = string.Empty;
		if(playerLowerOpponents.Count > 0)
			whatLowOpponentReward = playerLowerOpponents.Select(x => x.EnemyRewardId).Aggregate((s1, s2) => s1 + "," + s2);

		_analyticManager.SendAnalyticsEvent("me", gameType, reason, gameStatus, _starmap.GetTotalStarEver(), totalScore[0], rank[0], numberOfRound, timeSpent, whatOpponentReward, whatLowOpponentReward);
	}

	private List<int> GetListRank(CardGameManager data)
	{
		// One entry per player in Players order; the capacity of 4 only presizes the list.
		List<int> result = new List<int>(4);
		int playerCount = data.Players.Count;
		TrickPlayer player = null;
		int rank = 0;
		for(int i = 0; i < playerCount; i++)
		{
			player = data.Players[i];
			rank = data.RoundScore.GetRank(player.Team);
			result.Add(rank);
		}
		return result;
	}

	/// <summary>
	/// Reported as "online" whenever Unity's reachability is anything other than NotReachable.
	/// </summary>
	public string gameStatus
	{
		get {
			bool isOnline = Application.internetReachability != NetworkReachability.NotReachable;
			return isOnline ? "online" : "offline";
		}
	}

	float startRound;
	void TrackStartRound (object data)
	{
		startRound = Time.time;
	}

	void TrackPassCard (object data)
	{
		if(data is List<Card>)
		{
			List<Card> cards = data as List<Card>;
			// Only a pass of exactly three cards is sent; any other count sends nothing.
			if(cards.Count == 3){
				string[] cardNames = cards.Select(x => x.Emoji).ToArray();
				_analyticManager.SendAnalyticsEvent("cpa", string.Empty, string.Empty, string.Empty, string.Empty, cardNames);
			}
		}
	}

	void TrackEndRound (object data)
	{
		CardGameManager gameManagerData = (CardGameManager)data;
		string gameType = gameManagerData.GameTypeId;
		int numberOfRound = gameManagerData.RoundNumber;

		List<int> scoreArray = getListScore(gameManagerData, numberOfRound);
		string endOfGame = GetWinConditionContent(gameManagerData.EndOfGame);
		List<int> rank = GetListRank(gameManagerData);

		float timeSpent = Time.time - startRound;
		// Reads indexes 0 to 3, so this needs at least four players. When the local player took
		// zero points in the round, all four round scores go out as strings under "shu". Otherwise
		// the player's score, rank, round number and round duration go under "re".
		if(scoreArray[0] == 0)
			_analyticManager.SendAnalyticsEvent("shu", string.Empty, string.Empty, string.Empty, scoreArray[0].ToString(), scoreArray[1].ToString(), scoreArray[2].ToString(), scoreArray[3].ToString());
		else
			_analyticManager.SendAnalyticsEvent("re", gameType, string.Empty, gameStatus, string.Empty, scoreArray[0], rank[0], numberOfRound, timeSpent);
	}

	void TrackShootTheMoon(object data)
	{
		CardGameManager gameManagerData = (CardGameManager)data;
		int numberOfRound = gameManagerData.RoundNumber;
		List<int> scoreArray = getListScore(gameManagerData, numberOfRound);
		// Sends whether the local player's score for this round is zero.
		_analyticManager.SendAnalyticsEvent("stm", string.Empty, string.Empty, string.Empty, string.Empty, scoreArray[0] == 0);
	}


	private List<int> getListScore(CardGameManager data, int roundNumber)
	{
		List<int> result = new List<int>(4);
		int playerCount = data.Players.Count;
		TrickPlayer player = null;
		int score = 0;
		for(int i = 0; i < playerCount; i++)
		{
			player = data.Players[i];
			// Score for the given round only, unlike getListTotalScore, which uses each team's
			// total.
			score = data.RoundScore.GetScore(player.Team, roundNumber);
			result.Add(score);
		}
		return result;
	}

	private List<int> getListTotalScore(CardGameManager data)
	{
		List<int> result = new List<int>(4);
		int playerCount = data.Players.Count;
		TrickPlayer player = null;
		int score = 0;
		for(int i = 0; i < playerCount; i++)
		{
			player = data.Players[i];
			score = data.RoundScore.GetTotalScore(player.Team);
			result.Add(score);
		}
		return result;
	}
	
	/// <summary>
	/// Formats the end condition as a value plus a unit, singular for 0 and 1: a score limit of 100
	/// gives "100 Points" and a round limit of 1 gives "1 Round". Any other condition gives the
	/// number followed by a space and no unit.
	/// </summary>
	string GetWinConditionContent(EndOfGameConfig config)
	{
		int value = config.value;
		string suffix = string.Empty;
		if(config.winCondition == EndOfGameConfig.WinCondition.Score) //BY Score
		{
			if (config.value == 0 || config.value == 1)
				suffix = "Point";
			else
				suffix = "Points";
		}
		else if(config.winCondition == EndOfGameConfig.WinCondition.Round) //BY Round
		{
			if (config.value == 0 || config.value == 1)
				suffix = "Round";
			else
				suffix = "Rounds";
		}
		return $"{value.ToString()} {suffix}";
	}
	#endregion
}
