/*
 * Connects one TrickPlayer's game events to its PlayerUIView. Turn prompts start the turn glow, a
 * played card stops it, trick mood events trigger reaction animations, and team score changes
 * update the score display. SetTrickPlayer must run before anything is shown. OnDestroy removes
 * every handler that SetTrickPlayer or team assignment added, including the team score handler.
 */
using UnityEngine;
using DG.Tweening;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;

public class PlayerUIDispatcher : MonoBehaviour
{
    #region Events
    const string EVENT_ADD_SCORE = "ADD_SCORE";
    const string EVENT_PLAYER_IN_TURN = "PLAYER_IN_TURN";
    const string EVENT_PLAYER_TURN_EDNED = "PLAYER_TURN_EDNED";
    #endregion

    private TrickPlayer _trickPlayer;

    [Inject] GameData _gameData;

    public PlayerUIView _playerUIView;

    /// <summary>
    /// Starts at -1 so the first reported score is shown even when it is 0.
    /// </summary>
    int _oldScore = -1;

    /// <summary>
    /// Setup PlayerUI with Trickplayer
    /// </summary>
    public void SetTrickPlayer(TrickPlayer player)
    {
        _trickPlayer = player;
        _trickPlayer.onInputRequired += OnInputRequired;
        _trickPlayer.onCardPlayed += OnPlayCard;
        _trickPlayer.onTrickWon += OnTrickWon;
        _trickPlayer.onTrickLose += OnTrickLose;
        _trickPlayer.onShootTheMoon += OnPlayerShootTheMoon;
        _trickPlayer.onPlayerAssignTeam += OnPlayerAssignTeam;
        _trickPlayer.onHappyAfterTrick += OnHappyAfterTrick;
        _trickPlayer.onSadAfterTrick += OnSadAfterTrick;

        // A player who already has a team gets the score wiring now, because the team was assigned
        // before this handler was attached.
        if(_trickPlayer.Team != null)
        {
            OnPlayerAssignTeam(_trickPlayer);
        }
    }

    #region MonoBehavior
    void OnDestroy()
    {
        if(_trickPlayer != null)
        {
            _trickPlayer.onInputRequired -= OnInputRequired;
            _trickPlayer.onCardPlayed -= OnPlayCard;
            _trickPlayer.onTrickWon -= OnTrickWon;
            _trickPlayer.onTrickLose -= OnTrickLose;
            _trickPlayer.onShootTheMoon -= OnPlayerShootTheMoon;
            _trickPlayer.onPlayerAssignTeam -= OnPlayerAssignTeam;
            _trickPlayer.onHappyAfterTrick -= OnHappyAfterTrick;
            _trickPlayer.onSadAfterTrick -= OnSadAfterTrick;

            if (_trickPlayer.Team != null)
            {
                _trickPlayer.Team.OnScorechanged -= OnScoreChanged;
            }
        }
    }
    #endregion

    #region TrickPlayer Callbacks
    void OnInputRequired(TrickPlayer.InputType inputType)
    {
        if (inputType == TrickPlayer.InputType.PLAY_CARD)
        {
            _playerUIView.OnPlayerTurnEffect();
        }
    }

    void OnPlayCard(TrickPlayer player, Card card)
    {
        _playerUIView.StopPlayerTurnEffect(player);
    }

    void OnPlayerAssignTeam(TrickPlayer player)
    {
        // Unsubscribes itself so the team score handler is attached once per subscription; the
        // current score is then pushed as RESET, which shows it without the zoom effect.
        _trickPlayer.onPlayerAssignTeam -= OnPlayerAssignTeam;
        _trickPlayer.Team.OnScorechanged += OnScoreChanged;
        OnScoreChanged(_trickPlayer.Team.GetScore(), Team.ScoreType.RESET);
    }

    void OnHappyAfterTrick(TrickPlayer player)
    {
        var data = _gameData.GetGlobalData<GameSettingData>();
        // Reactions are skipped when the game speed is Fast.
        if (data.gameSpeed != GameSpeed.Fast)
            _playerUIView.PlayAnimation("Positive Reaction", false);
    }

    void OnSadAfterTrick(TrickPlayer player)
    {
        var data = _gameData.GetGlobalData<GameSettingData>();
        if (data.gameSpeed != GameSpeed.Fast)
            _playerUIView.PlayAnimation("Negative Reaction", false);
    }

    void OnPlayerShootTheMoon(TrickPlayer player)
    {
        // Stores this view in the shared MemCached store under the "ShootTheMoonPlayerView" key so
        // it can be fetched later by that key; no animation runs here.
        _gameData.MemCached.Set("ShootTheMoonPlayerView", _playerUIView);
    }

    void OnScoreChanged(int score, Team.ScoreType type)
    {
        // Repeated scores are dropped whatever their type, so a TRICK_WON that leaves the score
        // unchanged neither updates the text nor zooms.
        if(_oldScore != score)
        {
            _oldScore = score;
            _playerUIView.SetScore(score, type);
        }
    }

    void OnTrickWon(TrickPlayer player)
    {
    }

    void OnTrickLose(TrickPlayer player)
    {
    }
    #endregion
}
