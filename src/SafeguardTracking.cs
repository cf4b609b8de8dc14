/*
 * Tracks a losing streak for the safeguard feature. On each finished game it computes the player's
 * place. It bumps consecutiveLostTimes when the config lists that place as a loss and resets the
 * count to 0 otherwise. It then counts the match and saves the profile. Config and profile data
 * are read from GameData on every property access rather than cached.
 */
using UnityEngine;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;

public class SafeguardTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler {

	#region Setup 
    [Inject] protected GameEventManager eventManager;
    [Inject] protected GameData gameData;


    public SafeguardConfig SafeGuardConfig
    {
        get
        {
            return gameData.GetGlobalData<SafeguardConfig>();
        }
    }

    public SafeguardData SafeguardData
    {
        get
        {
            return gameData.GetProfileData<SafeguardData>();
        }
    }



    void Start () {
        eventManager.AddListener(this);
	}


    /// <summary>
    /// Unsubscribes so that a destroyed component stops receiving events.
    /// </summary>
    void OnDestroy()
    {
        eventManager.RemoveListener(this);
    }

	public void HandleEvent (int eventId, object data)
	{
        if(eventId == EventId.FINISH_GAME)
        {
            CardGameManager gameManagerData = data as CardGameManager;
            int place = CalculatePlayerPlace(gameManagerData);
            if(SafeGuardConfig.lostGamePlaces.Contains(place))
            {
                SafeguardData.consecutiveLostTimes++;
            }
            else
            {
                SafeguardData.consecutiveLostTimes = 0;
            }
            SafeguardData.playedMatchNumber++;
            gameData.SaveProfileData();
        }
	}

    /// <summary>
    /// Same ranking as RateMeTracking: the team count minus the number of other teams whose total
    /// is at least the player's, so a tie leaves the player ahead.
    /// </summary>
    protected int CalculatePlayerPlace(CardGameManager gameManager)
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

	#endregion
}
