/*
 * Runs a trick-based card game scene. StartOrResume either builds a new CardGameManager from the
 * match mode and global config, or rebuilds one from profile save data. The manager is then
 * published to the PlayMaker global "GameMgr", state listeners are registered and the player and
 * AI views are bound. Each state change found in mapEvents pauses the game and sends the matching
 * event name to fsm. Opponent avatars play Spine reactions on playing, round-complete and end
 * states, and a repeating idle animation loop runs while the human player, index 0, is to act.
 */
using DG.Tweening;
using static HutongGames.PlayMaker.FsmVariables;
using Spine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.AssetManagement;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.TrickBasedCardGame.AI;
using Zenject;

public class GameView : MonoBehaviour
{
    /// <summary>
    /// Event names are sent to fsm as strings, so each must match an event defined in the PlayMaker
    /// graph.
    /// </summary>
    public const string FSM_EVENT_RESUME_GAME = "RESUME";
    public const string FSM_EVENT_START_GAME = "START_GAME";
    public const string FSM_EVENT_SETUP_STATE = "SETUP";
    public const string FSM_EVENT_BIDDING = "BIDDING";
    public const string FSM_EVENT_POST_BIDDING = "POST_BIDDING";
    public const string FSM_EVENT_PLAYING_STATE = "PLAYING";
    public const string FSM_EVENT_TRICK_COMPLETE = "TRICK_COMPLETE";
    public const string FSM_EVENT_ROUND_START = "ROUND_START";
    public const string FSM_EVENT_ROUND_COMPLETE = "ROUND_COMPELTE";
    public const string FSM_EVENT_END_GAME = "END_GAME";
    public const string FSM_EVENT_SHOW_ROUND_END = "SHOW_ROUND_END";
    public const string FSM_EVENT_SKIP_SHOW_ROUND_END = "SKIP_SHOW_ROUND_END";

    /// <summary>
    /// Name of the PlayMaker global object variable that receives the current CardGameManager.
    /// </summary>
    public const string FSM_VAR_GAME_MGR = "GameMgr";

    public PlayMakerFSM fsm;
    public PlayerView playerView;
    /// <summary>
    /// aiViews[k] shows game player k + 1. GetAIPlayerAtIndex and PlayPersonalPlayer expect three
    /// entries.
    /// </summary>
    public List<AIPlayerView> aiViews;
    public List<PlayerUIView> playerUIViews;

    [Header("Handle Animation")]
    [SerializeField] private PlayCardAnim _playCard;
    [SerializeField] private PassCardAnim _passCard;
    [SerializeField] private Seat _seat;
    [SerializeField] private ISMCTSCardAI _cardAI;
    [SerializeField] private TableTalkSystem _tableTalkSys;
    [SerializeField] UnityEngine.UI.Image _imgGameName;
    [SerializeField] List<Sprite> _iconsGameName;

    [Inject]
    private GameData _gameData;

    [Inject]
    private ResourceLoader _resources;

    [Inject]
    private LocalizationManager _localization;

    [Inject]
    private GameEventManager _event;

    [Inject]
    private MatchManager _match;

    [Inject]
    private AssetManager _assetManager;

    private CardGameManager _game;
    /// <summary>
    /// Keys are the state objects of the current _game, so the map is rebuilt by InitEvent for each
    /// new manager.
    /// </summary>
    private Dictionary<CardGameState, string> mapEvents;
    private GameSettingData gameSettingData;
    /// <summary>
    /// Handle of the pending repeat of the idle opponent animation, or null when none is scheduled.
    /// </summary>
    private Coroutine coroutinePersonalAnimation;

    /// <summary>
    /// Fallback mode registered by StartGame when the match has no modes at all.
    /// </summary>
    GameModeData _defaultGameMode = new GameModeData()
    {
        ModeId = "game_mode_classic",
        Costs = null,
        RankRewardBundles = null,
        AdditionRewardBundles = null,
        Background = "PanelGameModeStyle1",
    };

    /// <summary>
    /// Only opponent avatars and the mode icon are prepared here; the game itself is created later
    /// by StartGame or ResumGame.
    /// </summary>
    private void Start()
    {
        LoadContent();
    }

    private void InitEvent()
    {
        // Reads state objects from _game, so this must run after _game is assigned; RegGameEvent
        // calls it first for that reason.
        mapEvents = new Dictionary<CardGameState, string>
        {
            { _game.StartState, FSM_EVENT_START_GAME },
            { _game.ResumeState, FSM_EVENT_RESUME_GAME },
            { _game.SetupState, FSM_EVENT_SETUP_STATE },
            { _game.RoundStartState, FSM_EVENT_ROUND_START },
            { _game.BiddingState, FSM_EVENT_BIDDING },
            { _game.PostBiddingState, FSM_EVENT_POST_BIDDING },
            { _game.PlayingState, FSM_EVENT_PLAYING_STATE },
            { _game.TrickCompleteState, FSM_EVENT_TRICK_COMPLETE },
            { _game.RoundCompleteState, FSM_EVENT_ROUND_COMPLETE },
            { _game.EndGameState, FSM_EVENT_END_GAME },
        };
    }

    /// <summary>
    /// The human is player 0, and each AI view is bound to the player one index above its position.
    /// All AIs share one difficulty model taken from _game.Difficult.
    /// </summary>
    public void BindingView()
    {
        _seat.Setup(_game);
        playerView.SetPlayer(_game.GetPlayerAtIndex(0));

        var aiData = _gameData.GetGlobalData<AIData>();
        var model = aiData.GetAI((Hearts.AI.CardGameAI.BaseDifficulty)_game.Difficult);

        foreach (var aiView in aiViews)
        {
            // Example: the third entry, aiViews[2], is bound to player 3.
            var aiPlayer = _game.GetPlayerAtIndex(aiViews.IndexOf(aiView) + 1);

            var ai = new Hearts.AI.CardGameAI(_game, aiPlayer, model);
            aiView.SetPlayer(aiPlayer, ai);
            aiView.uiView.SetPlayer(aiPlayer);
            _tableTalkSys.Regis(aiView.uiView);

            // Ordinal comparison, so only the exact, case-sensitive id "Omnibus" turns on that
            // rule for each AI.
            if (string.CompareOrdinal(_game.GameTypeId, "Omnibus") == 0)
            {
                ai.EnableOmnibus();
            }
        }
    }

    public void LoadContent()
    {
        var currentGameMode = _match.GetCurrentPlayingMode;

        var opponentSets = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
        _match.GetChoosenOpponents();

        // Opponents are matched by position: aiViews[i] gets the i-th chosen opponent.
        for (int i = 0; i < aiViews.Count; i++)
        {
            var aiView = aiViews[i];
            var choosenOpponent = _match.GetChoosenOpponents()[i];
            var opp = opponentSets.Find(choosenOpponent.id);
            var prefabMaterial = AssetManagerEx.LoadAsset<BundleAI>(_assetManager, "ai_avatar", opp.assetName, true);

            // Returning here also skips the remaining opponents and the mode icon below.
            if (null == prefabMaterial)
            {
                Debug.LogError("Material with name \"" + choosenOpponent + "\" not found for bundle ");
                return;
            }

            aiView.uiView.Setup(prefabMaterial, _localization.GetString(opp.localizeGroup, opp.localizeKey), true);
        }

        // The icon whose sprite name equals the current ModeId is used at its native size; with no
        // current mode nothing changes.
        foreach(Sprite icon in _iconsGameName)
        {
            if (currentGameMode != null && icon.name.Equals(currentGameMode.ModeId))
            {
                _imgGameName.sprite = icon;
                _imgGameName.SetNativeSize();
                break;
            }
        }
    }

    public void RegGameEvent()
    {
        InitEvent();

        _game.onGameStateChanged += CardGameStateChanged;
        _game.PostBiddingState.onComplete += OnPostBiddingComplete;

        _tableTalkSys.Setup(_game);
    }

    public void StartOrResume()
    {
        // The activeGame flag in the profile decides between restoring a saved game and starting a
        // new one.
        var saveData = _gameData.GetProfileData<TrickBasedCardGameSaveData>();
        if (saveData.activeGame)
            ResumGame(saveData);
        else
            StartGame();
    }


    public void ShowScores()
    {
        // Example: with four score views, the zoom effects fire at 0.1, 0.2, 0.3 and 0.4 seconds.
        var sequence = DOTween.Sequence();

        foreach (var playerUI in playerUIViews)
        {
            sequence.AppendInterval(0.1f);
            sequence.AppendCallback(() =>
            {
                playerUI.ZoomScoreEffect();
            });
        }
    }

    public void StartGame()
    {
        // When no mode is chosen yet, the first registered mode is used, or the default mode if
        // none exist.
        if (_match.GetCurrentPlayingMode == null)
        {
            GameModeData gameMode = null;

            if (_match.GetModes().Length == 0)
            {
                _match.AddGameMode(_defaultGameMode);
                gameMode = _defaultGameMode;
            }
            else
            {
                gameMode = _match.GetModes()[0];

            }

            _match.SetPlayingMode(gameMode.ModeId);
        }

        gameSettingData = _gameData.GetGlobalData<GameSettingData>();
        var cardGameData = _gameData.GetGlobalData<CardGameData>();

        var gameRuleId = _match.GetCurrentPlayingMode.GameRuleId;

        var gameConfig = cardGameData.gameTypes[gameRuleId];

        _game = new CardGameManager();

        // The PlayMaker global points at the new manager before any state change can be raised.
        GlobalVariables.GetFsmObject(FSM_VAR_GAME_MGR).Value = _game;
        _game.SetupConfig(_gameData, gameConfig, gameRuleId, (int)gameSettingData.gameDifficult);

        var choosenOpponents = _match.GetChoosenOpponents();
        _game.SetEnemyIDs(choosenOpponents);

        _game.SetCardDealerTemlates(cardGameData.cardDealerTemplate);

        // Listeners are registered before StartGame, so the first state transitions already reach
        // CardGameStateChanged and the FSM.
        RegGameEvent();
        BindingView();

        _cardAI.Setup(_game, _game.GameTypeId);

        _game.StartGame();

        ShowScores();
    }

    /// <summary>
    /// Type and difficulty come from the save data, not from the current mode or settings.
    /// Listeners are registered before LoadFromSaveData so that any states entered while loading
    /// are forwarded. Views are bound after the load.
    /// </summary>
    private void ResumGame(TrickBasedCardGameSaveData saveData)
    {
        _game = new CardGameManager();
        GlobalVariables.GetFsmObject(FSM_VAR_GAME_MGR).Value = _game;

        var cardGameData = _gameData.GetGlobalData<CardGameData>();

        var gameConfig = cardGameData.gameTypes[saveData.gameType];

        _game.SetupConfig(_gameData, gameConfig, saveData.gameType, saveData.difficult);
        _game.SetCardDealerTemlates(cardGameData.cardDealerTemplate);

        RegGameEvent();

        _game.LoadFromSaveData();

        BindingView();

        _cardAI.Setup(_game, _game.GameTypeId);

    }

    public void Pause()
    {
        _game.Pause();


    }

    [ContextMenu("Unpause")]
    public void Unpause()
    {
        _game.Unpause();
    }

    /// <summary>
    /// The animations run for every state; only states present in mapEvents pause the game and
    /// notify the FSM.
    /// </summary>
    private void CardGameStateChanged(CardGameState newState)
    {
        PlayOpponentAnimation(newState);

        if (mapEvents.ContainsKey(newState))
        {
            Pause();

            var eventName = mapEvents[newState];

            fsm.SendEvent(eventName);
        }
    }

    private void PlayOpponentAnimation(CardGameState newState)
    {
        // Null when the active player is the human or outside indices 1 to 3.
        AIPlayerView ai = GetAIPlayerAtIndex(_game.activePlayerIndex);

        // In the playing state, a human turn schedules the idle animation loop, and an AI turn
        // cancels any loop that is running.
        if (newState == _game.PlayingState)
        {
            // play first personal animation
            // play other's animation
            if (_game.activePlayerIndex == 0)
            {
                // trigger first personal animation
                var config = _gameData.GetGlobalData<OpponentAnimationConfig>();
                // This first delayed call is not stored in coroutinePersonalAnimation.
                // PlayPersonalPlayer re-checks that player 0 is still active when it fires.
                StartCoroutine(WaitForSecond(config.firstPersonalDelay, PlayPersonalPlayer));
            }
            else
            {
                // stop personal animaion
                if (null != coroutinePersonalAnimation)
                {
                    StopCoroutine(coroutinePersonalAnimation);
                    coroutinePersonalAnimation = null;
                }
            }

        }

        // other's animation
        if (newState == _game.PlayingState && null != ai)
        {
            ai.uiView.PlayAnimation("Play Card");
        }

        // complete animation
        if (newState == _game.RoundCompleteState)
        {
            // The lowest round score is best, and ties are all kept. Example: scores 5, 3, 3 and 8
            // make players 1 and 2 the best.
            int bestScore = int.MaxValue;
            var bestPlayers = new List<TrickPlayer>();

            foreach (var player in _game.Players)
            {
                var playerScore = _game.RoundScore.GetCurrentRoundScore(player.Team, _game);

                if (playerScore < bestScore)
                {
                    bestPlayers.Clear();
                    bestPlayers.Add(player);
                    bestScore = playerScore;
                }
                else if (playerScore == bestScore)
                {
                    bestPlayers.Add(player);
                }
            }

            // The human is skipped; on round completion only the best opponents react, and the
            // others play nothing.
            foreach (var player in _game.Players)
            {
                var index = player.GetIndex();

                if (index == 0)
                {
                    continue;
                }

                var oppView = GetAIPlayerAtIndex(index);

                if (bestPlayers.Contains(player))
                {
                    oppView.uiView.PlayAnimation("Positive Reaction");
                }
            }
        }

        if (newState == _game.EndGameState)
        {
            // Same selection as at round end, but by total score; here the opponents who are not
            // best play a negative reaction.
            int bestScore = int.MaxValue;
            var bestPlayers = new List<TrickPlayer>();

            foreach (var player in _game.Players)
            {
                var playerScore = _game.RoundScore.GetTotalScore(player.Team);

                if (playerScore < bestScore)
                {
                    bestPlayers.Clear();
                    bestPlayers.Add(player);
                    bestScore = playerScore;
                }
                else if (playerScore == bestScore)
                {
                    bestPlayers.Add(player);
                }
            }

            foreach (var player in _game.Players)
            {
                var index = player.GetIndex();

                if (index == 0)
                {
                    continue;
                }

                var oppView = GetAIPlayerAtIndex(index);

                if (bestPlayers.Contains(player))
                {
                    oppView.uiView.PlayAnimation("Positive Reaction");
                }
                else
                {
                    oppView.uiView.PlayAnimation("Negative Reaction");
                }
            }
        }
    }

    /// <summary>
    /// Maps player indices 1 to 3 onto aiViews[0] to aiViews[2]; any other index gives null.
    /// </summary>
    private AIPlayerView GetAIPlayerAtIndex(int index)
    {
        if (index > 0 && index < 4)
            return aiViews[index - 1];
        return null;
    }

    private void PlayPersonalPlayer()
    {
        // Returning here without rescheduling ends the loop once the turn has passed from the
        // human.
        if (_game.activePlayerIndex != 0)
        {
            return;
        }

        // The integer Random.Range excludes its upper bound, so one of the first three opponents
        // is picked.
        var showingAI = aiViews[UnityEngine.Random.Range(0, 3)];

        var ui = showingAI.uiView;

        var animationState = ui.AnimationCharacter.SkeletonGraphic.AnimationState;

        if (null != animationState)
        {
            var current = animationState.GetCurrent(0);

            // The opponent reacts only if track 0 is currently playing "Idle", so an ongoing
            // reaction is never cut off.
            if (null != current && null != current.Animation && current.Animation.Name == "Idle")
            {
                // Range(0, 2) yields 0 or 1, giving an even choice between the two animations.
                var isPersonal = UnityEngine.Random.Range(0, 2) % 2 == 0;

                if (isPersonal)
                {
                    ui.PlayAnimation("Personal", false);
                }
                else
                {
                    ui.PlayAnimation("Thinking", false);

                }

            }
        }

        // stop if any
        if (null != coroutinePersonalAnimation)
        {
            StopCoroutine(coroutinePersonalAnimation);
            coroutinePersonalAnimation = null;
        }

        var config = _gameData.GetGlobalData<OpponentAnimationConfig>();

        // The float Random.Range includes both ends, so the next call comes between
        // minPersonalInterval and maxPersonalInterval seconds later.
        var minInterval = UnityEngine.Random.Range(config.minPersonalInterval, config.maxPersonalInterval);
        coroutinePersonalAnimation = StartCoroutine(WaitForSecond(minInterval, PlayPersonalPlayer));
    }

    private IEnumerator WaitForSecond(float seconds, System.Action callback)
    {
        // WaitForSeconds uses scaled time, so the delay stretches or stops with Time.timeScale.
        yield return new WaitForSeconds(seconds);

        callback.Invoke();
    }

    private void OnPostBiddingComplete()
    {

        // The tracking event is sent only when the human leads the first trick after bidding.
        if (_game.leadingPlayerIndex == 0)
        {
            _event.Track(14959019);
        }
    }
}
