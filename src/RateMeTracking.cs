/*
 * Keeps rate-me statistics in the player profile: session count, games played and last finishing
 * place. Profile data and config are fetched when the profile loads, and the config is fetched
 * again after default data is cleared. Events handled before the profile loads find _rateData
 * still null.
 */
using UnityEngine;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;

public class RateMeTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler {

	#region Setup 
    [Inject] private GameEventManager _eventManager;
    [Inject] private GameData _gameData;

    private RateMeData _rateData;
    private RateMeConfig _rateConfig;

    void Start () {
		_eventManager.AddListener(this);
        _gameData.OnProfileDataLoaded += OnProfileLoaded;
        _gameData.OnDefaultDataCleared += OnReloadData;
	}

    private void OnReloadData()
    {
         _rateConfig = _gameData.GetGlobalData<RateMeConfig>();
    }

    private void OnProfileLoaded()
    {
        _rateData = _gameData.GetProfileData<RateMeData>();
        _rateConfig = _gameData.GetGlobalData<RateMeConfig>();
    }
    public void HandleEvent (int eventId, object data)
	{
		switch (eventId)
        {
			case EventId.NEW_SESSION:
                TrackNewSession();
				break;
			case EventId.FINISH_GAME:
                TrackGameResult((CardGameManager)data);
				break;	
			default:
				break;
			}
	}
    /// <summary>
    /// Counts the game, stores the player's place and saves the profile at once.
    /// </summary>
    public void TrackGameResult(CardGameManager gameManager)
    {
        _rateData.totalGamePlayed++;
        _rateData.lastGamePlace = CalculatePlayerPlace(gameManager);
        _gameData.SaveProfileData();
    }

    /// <summary>
    /// Starts at the number of teams and moves the player up one place for each other team whose
    /// total is at least the player's. With four teams, the player on 30 and the others on 20, 40
    /// and 50, the result is 2. Ties count in the player's favour.
    /// </summary>
    private int CalculatePlayerPlace(CardGameManager gameManager)
    {
        TrickPlayer playerInfo = gameManager.Players[0];
        int playerScore = gameManager.RoundScore.GetTotalScore(playerInfo.Team);
        var teamScore = gameManager.RoundScore.GetTeamTotalScore();
        int playerPlace = gameManager.RoundScore.teamScores.Count;
        foreach (var team in teamScore)
        {
            if(team.Key != playerInfo.Team
            && playerScore <= team.Value)
            {
                playerPlace--;
            }
        }
        return playerPlace;
    }

    private void TrackNewSession()
    {
        // A new app version clears the stored counters before this session is counted.
        if(!Application.version.Equals(_rateData.lastGameVersion))
            _rateData.Reset();
        _rateData.totalSession++;
        _gameData.SaveProfileData();
    }
	#endregion
}
