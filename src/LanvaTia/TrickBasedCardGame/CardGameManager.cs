/*
 * Runs a four-seat trick-taking card game as a state machine of CardGameState objects, each
 * holding a list of operations and a rule that picks the next state. SetupConfig or
 * SetupSimulationConfig stores the configuration and calls Initialize. Initialize builds the
 * table, deck, players, handler objects, states and transitions from the GameTypeConfig.
 * StartGame, ForcePlaying and LoadFromSaveData first enter an empty start or resume state and then
 * change state, because ChangeState detaches the current state before moving on. Transitions go
 * through ChangeState and Request, which hold a pending state while paused. Save and
 * LoadFromSaveData move the match to and from profile data.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.TrickBasedCardGame.Operations;
using LanvaTia.GameLog;


namespace LanvaTia.TrickBasedCardGame
{
    /// <summary>
    /// Acts as the ICardGameStateDelegate of whichever state is current. Request registers it as
    /// that state's onNextState before handling, and ChangeState clears it again.
    /// </summary>
    public class CardGameManager : UnityEngine.Object, ICardGameStateDelegate
    {
        #region Variables - Public

        /// <summary>
        /// Raised with the new state each time the private State setter runs, which happens once
        /// per Request.
        /// </summary>
        public GameStateDelegate onGameStateChanged;
        /// <summary>
        /// Seat indices. Save writes both, and LoadFromSaveData restores them before resuming play.
        /// </summary>
        public int leadingPlayerIndex;
        public int activePlayerIndex;
        
        /// <summary>
        /// Set in Initialize from the bidding style, and null when bidding is disabled. Bidder
        /// returns this same object.
        /// </summary>
        public AbstractBidder m_Bidder;

        #endregion

        #region Variables - Private

        // config
        private GameData m_GameData;
        private string m_GameType;
        private int m_Difficult;
        private CardTable m_Table;
        private CardEngineConfig m_CardEngineConfig;
        private GameTypeConfig m_GameTypeConfig;
        private List<TrickPlayer> m_Players = new List<TrickPlayer>();
        /// <summary>
        /// Completed rounds. Their count is the base of RoundNumber, and Save writes each one.
        /// </summary>
        private List<RoundData> m_PreviousRounds = new List<RoundData>();

        /// <summary>
        /// Only stored and returned through the two accessors below; nothing else here reads it.
        /// </summary>
        private Dictionary<string, List<CardDealerTemplate>> m_CardDealerTemplates;

        // state
        private CardGameState m_State;
        /// <summary>
        /// The state waiting to be entered, which Request moves into m_State. While paused, several
        /// ChangeState calls may replace it, and only the last one is kept.
        /// </summary>
        private CardGameState m_NextState;
        private RoundData m_RoundData;
        /// <summary>
        /// Per-team score lists, filled either by the handlers that SetupRoundScore attaches or by
        /// LoadFromSaveData.
        /// </summary>
        private RoundScore m_RoundScore = new RoundScore();

        // handlers
        private AbstractCardEvaluator m_CardEvaluator;
        /// <summary>
        /// A DefaultScoreManager to which Initialize adds one extra score handler, chosen by the
        /// bidding settings.
        /// </summary>
        private AbstractScoreManager m_ScoreHandler;
        private AbstractDealer m_Dealer;
        private AbstractPlayLogic m_PlayLogic;
        private AbstractCardPasser m_CardPasser;

        // state machine
        private CardGameState m_SetupState;
        /// <summary>
        /// The resume and start states have no operations and no NextState set here. They exist
        /// only to give ChangeState a current state to detach from.
        /// </summary>
        private CardGameState m_ResumeState;
        private CardGameState m_StartState;
        private CardGameState m_RoundStartState;
        private CardGameState m_RoundCompleteState;
        private CardGameState m_EndGameState;
        private CardGameState m_BiddingState;
        private CardGameState m_PostBiddingState;
        private CardGameState m_PlayingState;
        private CardGameState m_TrickCompleteState;

        // opponent ids
        private List<string> m_OpponentIds = new List<string>();

        private GameLogManager m_GameLogManager = new GameLogManager();

        /// <summary>
        /// While true, ChangeState only records the pending state and sets m_RequestWhenUnpaused.
        /// Unpause then enters that state.
        /// </summary>
        private bool m_Paused;
        private bool m_RequestWhenUnpaused;
        /// <summary>
        /// Set only by SetupSimulationConfig. It makes SetupRoundScore and ClearSaveData do
        /// nothing.
        /// </summary>
        private bool m_IsSimulation;
        #endregion

        #region Properties

        public GameLogManager GameLog { get { return m_GameLogManager; } }

        public bool IsSimulation { get { return m_IsSimulation; } }

        public List<RoundData> PreviousRounds { get { return m_PreviousRounds; } set { m_PreviousRounds = value; } }
        #endregion

        public Dictionary<string, List<CardDealerTemplate>> GetCardDealerTemlates()
        {
            return m_CardDealerTemplates;
        }
        public void SetCardDealerTemlates(Dictionary<string, List<CardDealerTemplate>> templates)
        {
            m_CardDealerTemplates = templates;
        }
        public string GameTypeId
        {
            get { return m_GameType; }
        }
        
        
        /// <summary>
        /// Set by the two setup methods before Initialize reads it.
        /// </summary>
        public GameTypeConfig GameTypeConfig { get; internal set; }

        public EndOfGameConfig EndOfGame {  get { return GameTypeConfig.endOfGameConfig; }}
        public int Difficult {  get { return m_Difficult; }}
        public RoundScore RoundScore { get { return m_RoundScore; } set { m_RoundScore = value; } }
        public AbstractCardEvaluator CardEvaluator { get { return m_CardEvaluator; } }

		public AbstractScoreManager ScoreManager { get { return m_ScoreHandler; } }

		public AbstractDealer Dealer { get { return m_Dealer; } }

		public AbstractPlayLogic PlayLogic { get { return m_PlayLogic; } }

        public AbstractCardPasser CardPasser { get { return m_CardPasser; } }

        public AbstractBidder Bidder { get { return this.m_Bidder; } }
        
        public CardGameState SetupState { get { return m_SetupState; } }

        public CardGameState ResumeState { get { return m_ResumeState; } }

        public CardGameState StartState { get { return m_StartState; } }

        public CardGameState RoundStartState { get { return m_RoundStartState; } }

        public CardGameState RoundCompleteState { get { return m_RoundCompleteState; } }

        public CardGameState EndGameState { get { return m_EndGameState; } }

        public CardGameState BiddingState { get { return m_BiddingState; } }

        public CardGameState PostBiddingState { get { return m_PostBiddingState; } }

        public CardGameState PlayingState { get { return m_PlayingState; } }

        public CardGameState TrickCompleteState { get { return m_TrickCompleteState; } }

        public CardTable Table { get { return m_Table; } }

        public List<TrickPlayer> Players { get { return m_Players; } }

        public RoundData RoundData { get { return m_RoundData; } set { m_RoundData = value; } }

        public int RoundNumber
        {
            get {
                // Counts completed rounds plus the current one, if any. With 2 previous rounds and
                // RoundData set this is 3; before the first round it is 0.
                var result = PreviousRounds.Count + ((RoundData != null) ? 1: 0);
                return result;
            }
        }

        private List<Team> _teams = new List<Team>();
        /// <summary>
        /// Rebuilds the shared _teams list on each read, with one entry per distinct team in seat
        /// order, and returns that same list instance. A list held by a caller therefore changes on
        /// the next read.
        /// </summary>
        public List<Team> Teams {
            get {
                _teams.Clear();
                for(int i = 0; i < Players.Count; i++)
                {
                    if(_teams.Contains(GetPlayerAtIndex(i).Team) == false)
                    {
                        _teams.Add(GetPlayerAtIndex(i).Team);
                    }
                }
                return _teams;
            }
        }
        /// <summary>
        /// Reads the card engine settings from the global CardGameData, then builds everything with
        /// Initialize. It must run before StartGame or LoadFromSaveData, which need the table and
        /// states it creates.
        /// </summary>
        public void SetupConfig(GameData gameData, GameTypeConfig gameConfig, string gameType, int difficult)
        {
            m_GameData = gameData;
            m_GameType = gameType;
            m_Difficult = difficult;
            GameTypeConfig = gameConfig;
            CardGameData cardGameData = m_GameData.GetGlobalData<CardGameData>();
            m_CardEngineConfig = cardGameData.cardEngine;
            Initialize();
        }
        /// <summary>
        /// Like SetupConfig, but takes the card game data directly, fixes difficulty at 0 and marks
        /// the manager as a simulation.
        /// </summary>
        public void SetupSimulationConfig(GameData gameData, CardGameData cardGame, GameTypeConfig gameConfig, string gameType)
        {
            m_IsSimulation = true;
            m_GameData = gameData;
            m_GameType = gameType;
            m_Difficult = 0;
            GameTypeConfig = gameConfig;
            m_CardEngineConfig = cardGame.cardEngine;
            Initialize();
        }
        private void Initialize()
        {
            //Setup data

            string deck = GameTypeConfig.deck;
            // Builds the deck named by GameTypeConfig.deck from the engine's suits, card types and
            // sets, then shuffles it before seating players.
            m_Table = new CardTable();
            m_Table.SetupDeck(DeckBuilder.BuildDeck(m_CardEngineConfig.suits, m_CardEngineConfig.cardTypes, m_CardEngineConfig.cardSets, m_CardEngineConfig.decks[deck]));
            m_Table.Deck.Shuffle();
            // The seat count is fixed at four. Each TrickPlayer wraps the table's card player at
            // the same index, so an index into m_Players equals the seat index.
            int playerCount = 4;
            m_Table.SetupPlayers(playerCount);
            m_Table.SetupPlayArea();
            {
                for (int i = 0; i < playerCount; i++)
                {
                    TrickPlayer player = new TrickPlayer(i, m_Table.GetPlayerAtIndex(i));
                    m_Players.Add(player);
                }
            }

            // Setup Handlers
            m_CardEvaluator = new DefaultCardEvaluator(GameTypeConfig.cardEvaluator);
            m_ScoreHandler = new DefaultScoreManager(GameTypeConfig.scoringConfig);
            m_PlayLogic = new DefaultPlayLogic(GameTypeConfig.cardPlayingConfig);
            m_Dealer = new DefaultDealer(GameTypeConfig.cardPlayingConfig);
            m_CardPasser = new DefaultCardPasser(GameTypeConfig.passingConfig);

            // The added score handler depends on the mode. FREE_BID adds bid-based scoring,
            // ORDER_UP adds tricks-taken scoring, and no bidding adds scoring of cards in won
            // tricks.
            if(GameTypeConfig.biddingConfig.biddingEnabled)
            {
                switch (GameTypeConfig.biddingConfig.biddingStyle)
                {
                    case BiddingConfig.BiddingStyle.FREE_BID:
                        m_ScoreHandler.AddScoreHandler(new BiddingBasedScoreHandler(GameTypeConfig.scoringConfig));
                        m_Bidder = new FreeBidBidder(GameTypeConfig.biddingConfig, GameTypeConfig.cardPlayingConfig);
                        break;
                    case BiddingConfig.BiddingStyle.ORDER_UP:
                        m_ScoreHandler.AddScoreHandler(new TricksTakenScoreHandler(GameTypeConfig.scoringConfig));
                        m_Bidder = new OrderUpBidder(GameTypeConfig.biddingConfig, GameTypeConfig.cardPlayingConfig);
                        break;
                }
            }
            else
            {
                m_Bidder = null;
                m_ScoreHandler.AddScoreHandler(new TrickCardScoreHandler(GameTypeConfig.scoringConfig));
            }
            
            // Setup StateMachine
            m_StartState = new CardGameState(new CardGameOperation[]{ });
            m_ResumeState = new CardGameState(new CardGameOperation[]{ });
            m_SetupState = new CardGameState(new CardGameOperation[]{
                new SetPartners(GameTypeConfig.partnerShipType),
            });
            // Each new round resets round data, reshuffles and deals before any bidding.
            m_RoundStartState = new CardGameState(new CardGameOperation[]{
                new ResetRoundData(m_Bidder, GameTypeConfig),
                new ShuffleDeck(),
                new FillPlayerHands(m_Dealer)
            });
            
            m_RoundCompleteState = new CardGameState(new CardGameOperation[]{
                new ReturnAllCardsToDeck(m_Dealer),
            });
            
            m_EndGameState = new CardGameState(new CardGameOperation[]{
                new ClearSaveData(),
            });
            
            m_BiddingState = new CardGameState(new CardGameOperation[]{
                new RequestBid(m_Bidder),
                new SwitchActiveBidder(m_PlayLogic),
            });
            m_PostBiddingState = new CardGameState(new CardGameOperation[]{
            });
            // Passing takes precedence over the top-card swap, and in every case
            // DetermineStartingPlayer is the last operation of this state.
            if(GameTypeConfig.passingConfig.passingEnabled)
                m_PostBiddingState.AddOperation(new HandlePassing(m_CardPasser));
            else if (GameTypeConfig.biddingConfig.orderedUpDealerSwapsTopCard)
            {
                m_PostBiddingState.AddOperation(new TopCardSwap());
            }
            m_PostBiddingState.AddOperation(new DetermineStartingPlayer(m_PlayLogic));
            
            m_PlayingState = new CardGameState(new CardGameOperation[]{
                new RequestPlayerCard(m_PlayLogic),
                new SwitchActivePlayer(m_PlayLogic)
            });

            // One TrickCompleteInformation instance is handed to the capture, leader and scoring
            // operations, so they work on the same record of the completed trick.
            TrickCompleteInformation trickCompleteInfo = new TrickCompleteInformation();
            m_TrickCompleteState = new CardGameState(new CardGameOperation[]{
                new WinningPlayerCapturesTrick(m_CardEvaluator, trickCompleteInfo),
                new SetLeadingPlayer(m_PlayLogic, trickCompleteInfo),
                new CalculateScores(m_ScoreHandler, trickCompleteInfo),
                new CleanupEarnedTrickPile()
            });

            // The transitions form the round loop. It runs setup, then round start, then bidding
            // repeated until complete when enabled, then post-bidding, then playing and trick
            // completion until the round ends. After that, CheckForEndOfGame returns to round
            // start or goes to end of game.
            m_SetupState.NextState = new NextState(m_RoundStartState);
            if(GameTypeConfig.biddingConfig.biddingEnabled)
            {
                m_RoundStartState.NextState = new NextState(m_BiddingState);
                m_BiddingState.NextState = new BiddingCompleteOrMoreBids(m_PostBiddingState, m_BiddingState, m_Bidder);
            }
            else
            {
                m_RoundStartState.NextState = new NextState(m_PostBiddingState);
            }
            m_PostBiddingState.NextState = new NextState(m_PlayingState);

            m_TrickCompleteState.NextState = new RoundCompleteOrNewTrick(m_RoundCompleteState, m_PlayingState);
            m_PlayingState.NextState = new TrickCompleteOrMoreCards(m_TrickCompleteState, m_PlayingState);
            m_RoundCompleteState.NextState = new CheckForEndOfGame(m_RoundStartState, m_EndGameState, EndOfGame);
        }

        /// <summary>
        /// Seat 0 is skipped, and seat i takes entry i-1, so the list needs at least three entries
        /// for the four seats.
        /// </summary>
        public void SetEnemyIDs(List<ChoosenOpponent> enemys)
        {
            foreach(var player in Players)
            {
                if(player.GetIndex() == 0)
                    continue; // This is the local player, not an enemy
                player.EnemyID = enemys[player.GetIndex()-1].id;
                player.EnemyRewardId = enemys[player.GetIndex()-1].rewardId;
            }
        }

        // just sets the new state
        private CardGameState State
        {
            // Write-only: stores the state and notifies onGameStateChanged listeners.
            set
            {
                m_State = value;
                if (null != onGameStateChanged) 
                {
                    onGameStateChanged(m_State);
                }
            }
        }

        /// <summary>
        /// Has the same effect as ForceNextState, since both go straight to ChangeState.
        /// </summary>
        public void NextState(CardGameState nextState)
        {
            ChangeState(nextState);
        }

        /// <summary>
        /// Enters m_NextState. It clears the pending flag, publishes the state, registers this
        /// manager as the state's onNextState, and only then lets the state handle itself, so the
        /// registration is in place before its operations run.
        /// </summary>
        private void Request()
        {
            m_RequestWhenUnpaused = false;
            this.State = m_NextState;

            m_State.onNextState = this;
            m_State.Handle(this);
        }

        public void ForceNextState(CardGameState newState)
        {
            ChangeState(newState);
        }
        
        public void ChangeState(CardGameState newState)
        {
            // m_State must already be set, which is why every entry path first calls Request with
            // an empty state. After this line the old state no longer refers to this manager.
            m_State.onNextState = null;
            m_NextState = newState;
            if(m_Paused == false)
            {
                Request();
            }
            else
            {
                m_RequestWhenUnpaused = true;
            }
        }

        public void Pause()
        {
            m_Paused = true;
        }
        /// <summary>
        /// Enters the most recent pending state if ChangeState was called while paused.
        /// </summary>
        public void Unpause()
        {
            m_Paused = false;
            if(m_RequestWhenUnpaused)
            {
                Request();
            }
        }

        public void SetupRoundScore()
        {
            // Gives each player's team a handler that stores a changed score under the RoundNumber
            // current when the event fires. Simulations skip this, so their RoundScore is not
            // filled this way.
            if(IsSimulation)
                return;
            foreach(var player in Players)
            {
                player.Team.OnScorechanged += (s, t) =>
                {
                    m_RoundScore.SetScore(player.Team, RoundNumber, s);
                };
            }   
        }

        /// <summary>
        /// Called by scene flow to determine which game data to ask the game to load.  Returns an empty string
        ///  if the game should start from scratch.
        /// </summary>
        public string LoadConfigGameTypeId(GameData gameData)
        {
            TrickBasedCardGameSaveData saveData = gameData.GetProfileData<TrickBasedCardGameSaveData>();
            string returnValue = saveData.activeGame ? saveData.gameType : string.Empty;
            return returnValue;
        }

        //  Called by GameSceneFlow to load data when a game is in progress
        public void LoadFromSaveData()
        {
            TrickBasedCardGameSaveData saveData = m_GameData.GetProfileData<TrickBasedCardGameSaveData>();
            // Returns without changes if setup has not run or if the save holds no active game.
            if (null == m_CardEngineConfig ||
                null == GameTypeConfig ||
                null == m_Players || m_Players.Count == 0)
            {
                return;
            }
            
            if(!saveData.activeGame)
            {
                return;
            }
            foreach (var playerKVP in saveData.playerSaveData)
            {
                PlayerSaveData playerSaveData = playerKVP.Value;
                // Saved keys are seat indices. Each card named in the save is taken out of the
                // deck before it goes to the hand or won-tricks pile, so the deck keeps only cards
                // not held by any seat.
                TrickPlayer player = GetPlayerAtIndex(playerKVP.Key);
                player.EnemyID = playerSaveData.id;
                foreach (var cardName in playerSaveData.hand)
                {
                    Card card = m_Table.Deck.GetCard(cardName);
                    m_Table.Deck.RemoveCard(card);
                    player.GetHand().AddCard(card);
                }
                List<Card> wonTricksPileCards = new List<Card>();
                foreach (var cardName in playerSaveData.wonTricksPile)
                {
                    Card card = m_Table.Deck.GetCard(cardName);
                    m_Table.Deck.RemoveCard(card);
                    wonTricksPileCards.Add(card);
                }
                if(wonTricksPileCards.Count > 0)
                {
                    player.AddCardsToWonTricksPile(wonTricksPileCards);
                }
            }

            m_RoundData = new RoundData();
            if (!string.IsNullOrEmpty(saveData.currentTrump))
            {
                // Trump is stored by suit name and looked up in the engine's suit table.
                m_RoundData.TrumpSuit = m_CardEngineConfig.suits[saveData.currentTrump];
            }

            m_RoundData.Loaded(this, saveData.roundData);
            
            foreach(var team in saveData.teams)
            {
                var t = new Team();
                t.Loaded(this, team);
            }

            m_PreviousRounds.Clear();
            foreach (var roundSave in saveData.previousRounds)
            {
                var roundData = new RoundData();
                roundData.Loaded(this, roundSave);

                m_PreviousRounds.Add(roundData);
            }


            this.leadingPlayerIndex = saveData.leadingPlayerIndex;
            this.activePlayerIndex = saveData.activePlayerIndex;

            // A saved score belongs to the team whose player seats all appear in its playerIdxs.
            // For example, a team at seats 0 and 2 matches [0, 2], because the intersection has 2
            // entries, equal to the team size.
            foreach(var teamScore in saveData.roundScore)
            {
                var team = Teams.FirstOrDefault((t) => { 
                    return t.GetPlayers().Select((p) => { return p.GetIndex(); }).ToList().Intersect(teamScore.playerIdxs).Count() == t.GetPlayers().Count; 
                });

                this.RoundScore.teamScores.Add(team, teamScore.scores);
            }

            // Score handlers are attached only after the saved scores are in place.
            SetupRoundScore();

            // Follows the same entry pattern as ForcePlaying: resume, then straight into playing
            // without dealing again.
            m_NextState = m_ResumeState;
            Request();
            ChangeState(m_PlayingState);
        }

        /// <summary>
        /// Marks the save as no longer active and persists it, so LoadConfigGameTypeId returns an
        /// empty string afterwards. Does nothing in a simulation.
        /// </summary>
        public void ClearSaveData()
        {
            if(IsSimulation)
                return;
            TrickBasedCardGameSaveData saveData = m_GameData.GetProfileData<TrickBasedCardGameSaveData>();
            saveData.activeGame = false;            
            m_GameData.SaveProfileData();
        }

        /// <summary>
        /// Writes the match between two tricks (the play area is empty) in the form LoadFromSaveData
        /// reads: seats as indices, cards as ids.
        /// </summary>
        public void Save()
        {
            TrickBasedCardGameSaveData saveData = m_GameData.GetProfileData<TrickBasedCardGameSaveData>();
            saveData.activeGame = true;
            saveData.roundNumber = RoundNumber;
            saveData.leadingPlayerIndex = leadingPlayerIndex;
            saveData.activePlayerIndex = activePlayerIndex;
            // m_RoundData is dereferenced here, so Save works only while a round is running. A
            // round with no trump stores null.
            saveData.currentTrump = m_RoundData.TrumpSuit != null ? m_RoundData.TrumpSuit.name : null;
            saveData.gameType = m_GameType;
            saveData.difficult = m_Difficult;
            m_RoundData.PrepareToSave(saveData.roundData);

            saveData.teams.Clear();
            foreach (var team in Teams)
            {
                var teamSaveData = new TeamSaveData();
                team.PrepareToSave(teamSaveData);
                saveData.teams.Add(teamSaveData);
            }

            saveData.previousRounds.Clear();
            foreach (var round in m_PreviousRounds)
            {
                var roundSaveData = new RoundSaveData();
                round.PrepareToSave(roundSaveData);
                saveData.previousRounds.Add(roundSaveData);
            }

            saveData.playerSaveData.Clear();
            foreach (var player in m_Players)
            {
                // Hands and won-tricks piles are stored as card UniqueIDs, which LoadFromSaveData
                // passes back to Deck.GetCard.
                saveData.playerSaveData.Add(player.GetIndex(), new PlayerSaveData
                {
                    id = player.EnemyID,
                    active = player.Active,
                    hand = player.GetHand().GetCards().Select(c => c.UniqueID).ToList(),
                    wonTricksPile = player.GetWonTricksPile().GetCards().Select(c => c.UniqueID).ToList(),
                });
            }

            saveData.roundScore.Clear();
            foreach (var teamScore in m_RoundScore.teamScores)
            {
                saveData.roundScore.Add(new TeamScore
                {
                    playerIdxs = teamScore.Key.GetPlayers().Select(p => p.GetIndex()).ToList(),
                    scores = new List<int>(teamScore.Value),
                });
            }

            m_GameData.SaveProfileData();
        }

        public TrickPlayer GetPlayerAtIndex(int index)
        {
            // The index is the seat number; an index outside 0 to 3 throws.
            return m_Players[index];
        }
        public void StartGame()
        {
            // The empty start state is entered first so ChangeState has a current state to detach;
            // setup then begins the round loop.
            m_NextState = m_StartState;
            Request();
            ChangeState(m_SetupState);
        }

        public void ForcePlaying()
        {
            // Skips setup and dealing and enters playing with whatever hands and round data are
            // present.
            m_NextState = m_ResumeState;
            Request();
            ChangeState(m_PlayingState);
        }

        public bool IsDirectionOfPlayClockwise()
        {
            return GameTypeConfig.cardPlayingConfig.playIsClockwise;
        }

        private List<Suit> m_Suits = new List<Suit>();
        public List<Suit> GetSuits()
        {
            // Refills the shared list from the engine's suit table on every call, so callers get
            // the same list instance.
            m_Suits.Clear();
            foreach (var key in m_CardEngineConfig.suits.Keys)
            {
                m_Suits.Add(m_CardEngineConfig.suits[key]);
            }
            return m_Suits;
        }

        public TrickPlayer GetTrickPlayerForCardPlayer(CardPlayer cardPlayer)
        {
            // Linear search comparing with ==. Returns null when no seat wraps that card player.
            for (int i = 0; i < m_Players.Count; i++)
            {
                if(m_Players[i].cardPlayer == cardPlayer)
                    return m_Players[i];
            }
            return null;
        }

        public CardPlayingAnimType GetCardPlayingAnimType(string cardName)
        {
            Dictionary<string, CardPlayingAnimType> anims = GameTypeConfig.cardPlayingConfig.cardPlayingAnim;

            // Cards with no entry, or a null map, play with CardPlayingAnimType.None.
            if (anims != null && anims.ContainsKey(cardName))
            {
                return anims[cardName];
            }

            return CardPlayingAnimType.None;
        }

        public delegate void GameStateDelegate(CardGameState state);
    }
}
