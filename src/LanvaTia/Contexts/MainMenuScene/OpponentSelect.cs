/*
 * Drives the screen where the player fills three opponent slots before a match. A grid of
 * character cells is built from the global opponent set, one cell per opponent and in the same
 * order. A spin animation walks a highlight across the usable cells and settles each unlocked slot
 * on a chosen opponent and collection reward. The choice is written to the profile's
 * OpponentSelectData so it survives reloads, and GenerateOpponentCell restores it on Start. Paid
 * respins, slot locking and the Play step, which charges the mode cost and hands the three
 * opponents to MatchManager, all check the shared isSpining and _lockTransition flags before
 * acting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hearts;
using Hearts.UI.GenericDialog;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Collection;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;
using FSM = PlayMakerFSM;
using LanvaTia.GameKit.InventoryManagement;

namespace LanvaTia.Contexts.MainMenuScene
{
    public class OpponentSelect : MonoBehaviour, IGameEventHandler
    {
        /// <summary>
        /// Key in an inventory item's metadata. The value TRUE means the unlock reveal for that
        /// character has already been played; a missing key or any other value queues the reveal
        /// again.
        /// </summary>
        public const string KEY_SHOW_UNLOCKED = "showunlocked";
        public const string TRUE = "true";
        public const string FALSE = "false";

        #region Injected properties
        [Inject]
        private GameData _gameData = null;
        public GameData gameData { get { return _gameData; } }
        [Inject]
        private GameItemDatabase _itemDatabase = null;
        public GameItemDatabase itemDatabase { get { return _itemDatabase; } }
        [Inject]
        private AssetManager _assetManager = null;
        public AssetManager assetManager { get { return _assetManager; } }
        [Inject]
        private PlayerStorage _playerStorage;
        public PlayerStorage playerStorage { get { return _playerStorage; } }
        [Inject]
        private RewardManager _rewardMgr;
        public RewardManager rewardManager { get { return _rewardMgr; } }
        #endregion
        #region Inspector variables
        public Image blackImage;
        public AnimationConfig animationConfig;
        public CharaterSceneController controller;
        public FSM fsm;
        public GameObject prefabCharacterCell;
        public GridLayoutGroup gridLayout;
        public Transform characterCellParent;
        public Transform cellPlaceHolderParent;
        [Header("ReSpin Button")]
        public Button buttonSpin;
        public TextMeshProUGUI tmpSpin;
        public Image tmpRespinCostIcon;
        public TextMeshProUGUI tmpRespinCostLabel;
        public FlashGraphic buttonSpinFlash;
        [Header("Play Button")]
        public Button buttonPlay;
        public Image playCostIcon;
        public TextMeshProUGUI tmpPlay;
        public TextMeshProUGUI tmpCost;
        /// <summary>
        /// Grid cells rebuilt by GenerateCharacterCell. Index i matches opponentCharacters[i] of
        /// the global OpponentCharacterSet, and WaitSpin relies on that match when it maps
        /// selections to cells.
        /// </summary>
        public List<CharacterCell> CharacterCells;
        /// <summary>
        /// The three slots the player fills. GenerateOpponentCell does nothing unless there are
        /// exactly three, and WaitSpin and OnChangeLock address them by indices 0 to 2.
        /// </summary>
        public List<OpponentCell> OpponentCells;
        public List<ParticleSystemRenderer> particles;
        #endregion
        #region Class variables
        /// <summary>
        /// Input guard shared by spin, lock, back and Play. It is set while a reveal or spin
        /// coroutine is running and cleared only at the end of that coroutine.
        /// </summary>
        bool isSpining;

        /// <summary>
        /// Slot index of the previous lock toggle, or -1 before any toggle. OnChangeLock uses it to
        /// pick which slot to release when all three become locked.
        /// </summary>
        int lastLockedIndex = -1;
        #endregion
        #region Injected variables

        [Inject]
        DiContainer diContainer;
        [Inject]
        GameEventManager _gameEvent;
        [Inject]
        DialogManager _dialogMgr;
        [Inject]
        MatchManager _matchManager;
        [Inject]
        LocalizationManager _localization;
        [Inject]
        CollectionRewardManager _collectionReward;
        [Inject]
        AnalyticManager _analyticManager;

        [Inject]
        ModuleManager _modules;
        [Inject]
        AdvertisementManager _advertisement;

        /// <summary>
        /// Set from a game event in HandleEvent. While true, Play and back-to-menu are ignored.
        /// </summary>
        protected bool _lockTransition = false;

        #endregion
        #region Monobehaviour functions
        /// <summary>
        /// Starts blocked so that clicks arriving before Start's reveal coroutine runs are ignored.
        /// </summary>
        void Awake()
        {
            isSpining = true;
        }

        /// <summary>
        /// Order matters here. Slots are restored from the profile before the respin label is
        /// built, because UpdateRespinInfo counts locked slots and reads isSpinned. The grid is
        /// built before HideCellHolders measures cell positions.
        /// </summary>
        void Start()
        {
            _gameEvent.AddListener(this);

            isSpining = true;

            // Fades the particle materials whenever the scene's out-animation starts; OnDestroy
            // removes this handler.
            animationConfig.animateOutStartCallback += OnAnimateOutStart;
            // The black overlay starts fully transparent; PrefromPlay fades it to opaque.
            blackImage.color = new Color(0, 0, 0, 0);

            OpponentCharacterSet OpponentCharacterSet = _gameData.GetGlobalData<OpponentCharacterSet>();

            GenerateOpponentCell();
            UpdateRespinInfo();
            UpdatePlayInfo();

            // The returned cells are owned characters whose reveal has not been shown yet.
            // OpenNewCells animates them and clears isSpining when it finishes, even when the list
            // is empty.
            List<CharacterCell> listNewCells = GenerateCharacterCell(OpponentCharacterSet.opponentCharacters);
            StartCoroutine(OpenNewCells(listNewCells));

            StartCoroutine(HideCellHolders());

            // Re-checks ownership whenever an inventory item changes, so a character gained on
            // this screen gets its reveal right away.
            playerStorage.Inventory.OnItemUpdate += ChecNewCharacters;

            OpponentSelectData data = _gameData.GetProfileData<OpponentSelectData>();
            // Before the first spin the spin button flashes to draw the player to it.
            if (!data.isSpinned)
            {
                buttonSpinFlash.Show(null);
            }
        }

        /// <summary>
        /// Escape goes back only when no dialog is open and the shared event system is enabled. The
        /// Play button's interactable state is polled every frame because the conditions it depends
        /// on change inside coroutines.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && _dialogMgr.TopDialog == null && ModuleManager.eventSystem.enabled)
            {
                OnBackToMenu();
            }
            buttonPlay.interactable = CheckPlayButton();
        }

        /// <summary>
        /// Unhooks the three subscriptions made in Start so that the event manager, animation
        /// config and inventory hold no references to this destroyed object.
        /// </summary>
        void OnDestroy()
        {
            _gameEvent.RemoveListener(this);
            animationConfig.animateOutStartCallback -= OnAnimateOutStart;
            playerStorage.Inventory.OnItemUpdate -= ChecNewCharacters;
        }
        #endregion

        /// <summary>
        /// Play is allowed only when no transition lock is set, no spin or reveal is running, a
        /// spin has been saved to the profile, and every slot holds an opponent. A restored slot
        /// whose id is no longer in the set stays empty, so Play stays off until the player spins
        /// again.
        /// </summary>
        bool CheckPlayButton()
        {
            if (_lockTransition)
            {
                return false;
            }
            if (isSpining)
            {
                return false;
            }
            var data = _gameData.GetProfileData<OpponentSelectData>();
            if (!data.isSpinned)
            {
                return false;
            }
            var indexNotResolved = OpponentCells.Count(x => x.opponent == null);
            if (indexNotResolved > 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Tweens a value from 1 to 0 over one second. Each particle material's alpha is lowered to
        /// the current value but never raised, so materials that are already more transparent keep
        /// their alpha.
        /// </summary>
        private void OnAnimateOutStart()
        {
            DOTween.To(() =>
            {
                return 1;
            }, (f) =>
            {
                for (int i = 0; i < particles.Count; i++)
                {
                    var p = particles[i];
                    if (p.material.color.a > f)
                    {
                        p.material.color = new Color(1F, 1F, 1F, f);
                    }
                }
            }, 0, 1F);
        }

        /// <summary>
        /// Reveals owned characters one at a time: 0.75 s first, then 0.65 s between cells, then
        /// 0.5 s before input is released. Each revealed character's metadata is marked TRUE, and
        /// the profile is saved once at the end so the reveal does not repeat.
        /// </summary>
        IEnumerator OpenNewCells(List<CharacterCell> listNewCells)
        {
            isSpining = true;
            yield return new WaitForSeconds(0.75F);
            foreach(var cell in listNewCells)
            {
                cell.ChangeLockState(false, true);
                _gameEvent.Track(-765329559, null);
                var item = _playerStorage.GetItemWithId(cell.opponent.id);
                if(item != null)
                {
                    item.Meta.additionInfo[OpponentSelect.KEY_SHOW_UNLOCKED] = OpponentSelect.TRUE;
                }
                yield return new WaitForSeconds(0.65F);
            }
            _gameData.SaveProfileData();
            _gameEvent.Track(1250133340, null);
            yield return new WaitForSeconds(0.5F);
            isSpining = false;
        }

        /// <summary>
        /// Runs when the not-enough-currency dialog for a respin closes. If the balance now covers
        /// the respin cost, for example after buying in the store, the spin goes ahead through
        /// OnSpin. Other cost types do nothing here.
        /// </summary>
        private void OnHideRespinNEC()
        {
            OpponentSelectConfig dataOpponentSelect = _gameData.GetGlobalData<OpponentSelectConfig>();
            GameModeCost cost = dataOpponentSelect.GetRespinCost(lockedCount);
            if (cost.Type == GameModeCostType.CURRENCY)
            {
                InventoryItem item = _playerStorage.GetItemWithId(cost.CurrencyId);
                if(item != null && (int)item.Quantity >= (int)cost.Value)
                {
                    OnSpin();
                }
            }
        }

        /// <summary>
        /// Toggles the lock on a slot and mirrors it on the matching grid cell. Empty slots and any
        /// click during a spin are ignored. Because the respin cost depends on how many slots are
        /// locked, the label is refreshed afterwards.
        /// </summary>
        public void OnChangeLock(int lockIndex)
        {
            if (isSpining)
            {
                return;
            }
            if (OpponentCells[lockIndex].opponent == null)
            {
                return;
            }
            var isLocked = OpponentCells[lockIndex].IsLocked;
            OpponentCells[lockIndex].IsLocked = !isLocked;
            var cell = CharacterCells.FirstOrDefault(x => x.opponent == OpponentCells[lockIndex].opponent);
            cell.ChangeLockSpinState(!isLocked);
            // All three slots locked is not kept. Since slot indices sum to 3, 3 - lockIndex -
            // lastLockedIndex gives the remaining slot, which is toggled back. For example,
            // locking slot 2 right after locking slot 0 gives 3 - 2 - 0 = 1, so slot 1 is
            // released.
            if (lockedCount == 3)
            {
                int unlock = 3 - lockIndex - lastLockedIndex;
                isLocked = OpponentCells[unlock].IsLocked;
                OpponentCells[unlock].IsLocked = !isLocked;
                cell = CharacterCells.FirstOrDefault(x => x.opponent == OpponentCells[unlock].opponent);
                cell.ChangeLockSpinState(!isLocked);
            }
            lastLockedIndex = lockIndex;
            UpdateRespinInfo();
            _gameEvent.Track(1488136799, lockIndex);
        }

        /// <summary>
        /// Number of locked slots, from 0 to 3. It is recomputed on every read and passed to
        /// GetRespinCost.
        /// </summary>
        private int lockedCount
        {
            get
            {
                return OpponentCells.Count(x => x.IsLocked);
            }
        }

        private bool isLockedAt(int index)
        {
            return OpponentCells[index].IsLocked;
        }

        /// <summary>
        /// The first spin of a saved session is free. Later spins are respins priced by the number
        /// of locked slots. A respin is free when any OpponentSelectDataCheat entries exist or the
        /// cost type is FREE. Currency cost is deducted first, and ad cost spins only in the ad
        /// callback. Any other cost type spins without charge.
        /// </summary>
        public void OnSpin()
        {
            if (isSpining)
            {
                return;
            }

            OpponentSelectData data = _gameData.GetProfileData<OpponentSelectData>();
            OpponentSelectConfig dataOpponentSelect = _gameData.GetGlobalData<OpponentSelectConfig>();
            if (data.isSpinned == false)
            {
                _gameEvent.Track(1946148136, null);
                DoSpin(dataOpponentSelect.TimeSpin);
                return;
            }

            GameModeCost cost = dataOpponentSelect.GetRespinCost(lockedCount);
            var dataCheat = _gameData.GetProfileData<OpponentSelectDataCheat>();
            var isCheat = dataCheat != null && dataCheat.choosenOpponent.Count > 0;
            if (isCheat || cost.Type == GameModeCostType.FREE)
            {
                _gameEvent.Track(1899100251, null);
                DoSpin(dataOpponentSelect.TimeSpin);
            }
            else
            {
                if (cost.Type == GameModeCostType.CURRENCY)
                {
                    var currency = _playerStorage.GetQuantityForItem(cost.CurrencyId);

                    // When the balance is short, the not-enough-currency dialog opens for the full
                    // cost, and OnHideRespinNEC checks the balance again once it closes.
                    if ((int)currency < (int)cost.Value)
                    {
                        _dialogMgr.Show(Dialogs.NEC, (int)cost.Value, cost.CurrencyId).OnHide<NECDialog.HideArg>((arg) =>
                        {
                            OnHideRespinNEC();
                        });
                    }
                    else
                    {
                        // The currency is deducted and saved before the spin starts, so the charge
                        // is stored even if the scene is left during the animation.
                        _playerStorage.AddItem(cost.CurrencyId, -cost.Value, "respin");
                        _gameData.SaveProfileData();
                        _gameEvent.Track(1899100251, null);
                        DoSpin(dataOpponentSelect.TimeSpin);
                    }
                }
                else if(cost.Type == GameModeCostType.WATCH_AD)
                {

                    // The spin runs only from the success callback, and no failure callback is
                    // given. If the ad does not complete, nothing happens and the player can tap
                    // again.
                    _advertisement.ShowRewardAd("play_game_ad", () =>
                    {
                        _gameEvent.Track(1899100251, null);
                        DoSpin(dataOpponentSelect.TimeSpin);
                    }, null);
                }
                else
                {
                    _gameEvent.Track(1899100251, null);
                    DoSpin(dataOpponentSelect.TimeSpin);
                }
            }
        }

        /// <summary>
        /// Leaves the screen through the scene controller unless a transition lock is set or a spin
        /// or reveal is running.
        /// </summary>
        public void OnBackToMenu()
        {
            if (_lockTransition)
            {
                return;
            }
            if (isSpining)
            {
                return;
            }
            controller.Dismiss();
        }

        #region UI Events

        /// <summary>
        /// Runs the same check that drives the button's interactable state, because an event could
        /// arrive between the frame's update and the click.
        /// </summary>
        public void OnPlay()
        {
            if (CheckPlayButton())
            {
                CheckPlayCost();
            }
        }

        /// <summary>
        /// Charges the current game mode's cost before starting the match. The flow follows the
        /// respin path: if currency is short, a dialog opens and is re-checked on close; for an ad
        /// cost, play starts only from the ad's success callback; any other cost type plays at
        /// once.
        /// </summary>
        void CheckPlayCost()
        {
            GameModeData data = _matchManager.GetCurrentPlayingMode;

            if (data.Costs.Type == GameModeCostType.CURRENCY)
            {
                var currency = _playerStorage.GetQuantityForItem(data.Costs.CurrencyId);

                if ((int)currency < (int)data.Costs.Value)
                {
                    _dialogMgr.Show(Dialogs.NEC, (int)data.Costs.Value, data.Costs.CurrencyId).OnHide<NECDialog.HideArg>((arg) =>
                    {
                        OnHidePlayNEC(data);
                    });
                }
                else
                {
                    PrefromPlay(data);
                }
            }
            else if (data.Costs.Type == GameModeCostType.WATCH_AD)
            {
                _advertisement.ShowRewardAd("play_game_ad", () =>
                {
                    PrefromPlay(data);
                }, null);
            }
            else
            {
                PrefromPlay(data);
            }
        }

        /// <summary>
        /// Re-checks the balance after the currency dialog closes. If it is still short, nothing
        /// happens and the player stays on this screen.
        /// </summary>
        void OnHidePlayNEC(GameModeData data)
        {
            var currency = _playerStorage.GetQuantityForItem(data.Costs.CurrencyId);

            if ((int)currency >= (int)data.Costs.Value)
            {
                PrefromPlay(data);
            }
        }

        /// <summary>
        /// Deducts only the CURRENCY cost, since ad costs were settled by the callback, then
        /// registers the three slot opponents and their rewards with MatchManager in slot order.
        /// </summary>
        void PrefromPlay(GameModeData data)
        {
            if (data.Costs.Type == GameModeCostType.CURRENCY)
            {
                _playerStorage.AddItem(data.Costs.CurrencyId, -data.Costs.Value, "play match");
            }

            _matchManager.ClearChoosenOpponents();
            foreach (OpponentCell obj in OpponentCells)
            {
                _matchManager.AddChoosenOpponent(obj.opponent.id, obj.reward);
            }

            // A fadeOutValue just under 1 and a black fade at three quarters of the out-animation
            // time keep the screen dark through the FSM transition that the event below triggers.
            animationConfig.fadeOutValue = 0.999F;
            blackImage.DOFade(1, animationConfig.outAnimationTime * 0.75F);
            fsm.SendEvent("BUTTON_PLAY");
            // The saved spin is cleared once the opponents are handed off, so the next visit
            // starts with the free first spin.
            ClearSavedSpin();
        }
        #endregion

        #region Logic functions
        /// <summary>
        /// Destroys any existing grid and builds one cell per opponent in set order. Each cell's
        /// visual lock depends on ownership and the reveal key. Unowned characters stay locked.
        /// Owned characters with the key set to TRUE open at once. Other owned characters start
        /// locked and are returned so that OpenNewCells can reveal them.
        /// </summary>
        List<CharacterCell> GenerateCharacterCell(List<OpponentCharacter> opponents)
        {
            foreach (CharacterCell obj in CharacterCells)
            {
                Destroy(obj.gameObject);
            }
            CharacterCells.Clear();

            int total = opponents.Count;
            // Works out the row count, taking two cells per row and rounding up, to toggle the
            // first two placeholders. For example, 7 opponents give (7+1)/2 = 4 rows, an even
            // count, so both are shown. With 5 opponents there are 3 rows, so both are hidden.
            int numberRow = (total + 1) / 2;
            if (numberRow % 2 == 1)
            {
                cellPlaceHolderParent.GetChild(0).gameObject.SetActive(false);
                cellPlaceHolderParent.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                cellPlaceHolderParent.GetChild(0).gameObject.SetActive(true);
                cellPlaceHolderParent.GetChild(1).gameObject.SetActive(true);
            }

            List<CharacterCell> listNewCells = new List<CharacterCell>();
            // add all character cell
            for (int i = 0; i < total; i++)
            {
                var ob = GameObject.Instantiate<GameObject>(prefabCharacterCell);
                ob.transform.SetParent(characterCellParent);
                ob.transform.localPosition = Vector3.zero;
                ob.transform.localScale = Vector3.one;
                CharacterCell cell = ob.GetComponent<CharacterCell>();
                cell.Init(opponents[i], _assetManager);
                CharacterCells.Add(cell);
                // A null item means the player does not own this character. Such a cell stays
                // locked and is never queued for a reveal.
                var item = _playerStorage.GetItemWithId(opponents[i].id);
                if(item == null)
                {
                    cell.ChangeLockState(true, false);
                    continue;
                }
                Dictionary<string, string> meta = item.Meta.additionInfo;
                if(meta.ContainsKey(KEY_SHOW_UNLOCKED))
                {
                    if(meta[KEY_SHOW_UNLOCKED].Equals(TRUE))
                    {
                        cell.ChangeLockState(false, false);
                    }
                    else
                    {
                        cell.ChangeLockState(true, false);
                        listNewCells.Add(cell);
                    }
                }
                else
                {
                    cell.ChangeLockState(true, false);
                    listNewCells.Add(cell);
                }
            }
            return listNewCells;
            
        }

        /// <summary>
        /// Clears the three slots and, if a spin was saved, refills them from the profile. Choices
        /// are keyed by slot index, and entries that are null or whose id is missing from the
        /// opponent set are skipped, leaving that slot empty.
        /// </summary>
        void GenerateOpponentCell()
        {
            if (OpponentCells.Count != 3)
            {
                return;
            }

            for (int i = 0; i < 3; i++)
            {
                // Runs container injection on the slots, which are scene objects, before they are
                // cleared and initialised.
                diContainer.Inject(OpponentCells[i]);
                OpponentCells[i].Clear();
            }

            var data = _gameData.GetProfileData<OpponentSelectData>();
            var OpponentCharacterSet = _gameData.GetGlobalData<OpponentCharacterSet>();
            if (data.isSpinned)
            {
                foreach (var op in data.choosenOpponent)
                {
                    ChoosenOpponent choosenOp = op.Value;
                    if (choosenOp == null)
                    {
                        continue;
                    }
                    var foundOp = OpponentCharacterSet.Find(choosenOp.id);
                    if (foundOp == null)
                    {
                        continue;
                    }
                    else
                    {
                        OpponentCells[op.Key].Init(foundOp, choosenOp.rewardId, this);
                    }
                }
            }
        }

        /// <summary>
        /// Waits one frame so the layout group can position the newly added cells before their
        /// positions are read. Then every placeholder whose position lies within half a cell width
        /// of any character cell has its image hidden.
        /// </summary>
        IEnumerator HideCellHolders()
        {
            yield return null;
            var cellSize = cellPlaceHolderParent.GetChild(0).GetComponent<RectTransform>().sizeDelta.x;
            for (int i = 0; i < cellPlaceHolderParent.childCount; i++)
            {
                var placeholder = cellPlaceHolderParent.GetChild(i);
                var placeholderImg = placeholder.GetComponent<Image>();
                var enableHolder = true;
                foreach (var cell in CharacterCells)
                {
                    var distance = Vector3.Distance(placeholder.localPosition, cell.transform.localPosition);
                    if (distance < cellSize / 2)
                    {
                        enableHolder = false;
                        break;
                    }
                }

                placeholderImg.enabled = enableHolder;
            }
        }

        /// <summary>
        /// Also callable from the component's context menu in the editor. isSpining is raised here,
        /// before the coroutine starts, so input is blocked from the same call.
        /// </summary>
        [ContextMenu("Do Spin")]
        private void DoSpin(float timeSpin)
        {
            isSpining = true;
            StartCoroutine(WaitSpin(timeSpin));
        }

        /// <summary>
        /// Chooses a grid index and reward for every slot, saves the choice, then plays the
        /// highlight animation slot by slot. A locked slot keeps its opponent and is marked done at
        /// once. For an unlocked slot, a valid OpponentSelectDataCheat id is used if one is set;
        /// otherwise the index is drawn at random from the usable cells not yet taken. A missing
        /// reward falls back to the opponent's collection reward, if it has one.
        /// </summary>
        private IEnumerator WaitSpin(float timeSpin)
        {
            List<string> trackUsers = new List<string>();
            var data = _gameData.GetProfileData<OpponentSelectData>();
            // On a respin the three previous opponent ids are recorded first. The three new ids
            // are appended later, giving six ids for the analytics event.
            var isRespin = data.isSpinned;
            if (isRespin)
            {
                trackUsers.Add(data.choosenOpponent[0].id);
                trackUsers.Add(data.choosenOpponent[1].id);
                trackUsers.Add(data.choosenOpponent[2].id);
            }

            _gameEvent.Track(1979298666, null);
            // Prepare Spin
            foreach (var me in OpponentCells)
            {
                // Locked slots keep their display; only unlocked slots enter the spin state.
                if (me.IsLocked)
                {
                    continue;
                }
                me.PrepareSpin();
            }

            var dataCheat = _gameData.GetProfileData<OpponentSelectDataCheat>();
            var press1 = dataCheat.choosenOpponent.ContainsKey(0) && dataCheat.choosenOpponent[0] != null ? dataCheat.choosenOpponent[0] : null;
            var press2 = dataCheat.choosenOpponent.ContainsKey(1) && dataCheat.choosenOpponent[1] != null ? dataCheat.choosenOpponent[1] : null;
            var press3 = dataCheat.choosenOpponent.ContainsKey(2) && dataCheat.choosenOpponent[2] != null ? dataCheat.choosenOpponent[2] : null;
            var cheat1 = press1 != null ? press1.id : string.Empty;
            var cheat2 = press2 != null ? press2.id : string.Empty;
            var cheat3 = press3 != null ? press3.id : string.Empty;
            var cheatReward1 = press1 != null ? press1.rewardId : string.Empty;
            var cheatReward2 = press2 != null ? press2.rewardId : string.Empty;
            var cheatReward3 = press3 != null ? press3.rewardId : string.Empty;

            var opponents = _gameData.GetGlobalData<OpponentCharacterSet>().opponentCharacters;
            // Do spin
            int totalCell = CharacterCells.Count;
            var listIndexes = CharacterCells.Select((s, i) => new { s, i })
                                                     .Where(t => !t.s.Locked)
                                                     .Select(t => t.i)
                                                     .ToList();
            // listIndexes holds the grid positions of cells that are not Locked, so only those can
            // be highlighted or drawn. The highlight starts on the first of them.
            int numberCharWillSpinPass = listIndexes.Count;

            // generate resutl
            int index = listIndexes[0];
            int select1 = -1;
            int select2 = -1;
            int select3 = -1;
            string reward1 = string.Empty;
            string reward2 = string.Empty;
            string reward3 = string.Empty;
            bool done1 = false;
            bool done2 = false;
            bool done3 = false;

            // check if is lock the index will be found
            if (isLockedAt(0))
            {
                // A locked slot resolves to its current opponent's position in the set, and done1
                // keeps the animation from stopping on that slot.
                select1 = opponents.IndexOf(OpponentCells[0].opponent);
                done1 = true;
            }

            // retrieves cheat, if any. otherwise, generate randomly
            if (!string.IsNullOrEmpty(cheat1))
            {
                // A cheat id counts only if it names a usable cell that is still free. Otherwise
                // select1 goes back to -1 and is drawn at random below.
                select1 = opponents.Select(x => x.id).ToList().IndexOf(cheat1);
                if (listIndexes.Contains(select1))
                {
                    reward1 = cheatReward1;
                    if (string.IsNullOrEmpty(reward1))
                    {
                        var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select1].id);
                        if (collectionRW != null)
                        {
                            reward1 = collectionRW.id;
                        }
                    }
                }
                else
                {
                    select1 = -1;
                }
            }

            // Each chosen index is removed from the pool before the next slot is filled, so later
            // random or cheat picks cannot repeat it. Removing -1 has no effect.
            listIndexes.Remove(select1);

            // check if is lock the index will be found
            if (isLockedAt(1))
            {
                select2 = opponents.IndexOf(OpponentCells[1].opponent);
                done2 = true;
            }

            // retrieves cheat, if any. otherwise, generate randomly
            if (!string.IsNullOrEmpty(cheat2))
            {
                select2 = opponents.Select(x => x.id).ToList().IndexOf(cheat2);
                if (listIndexes.Contains(select2))
                {
                    reward2 = cheatReward2;
                    if (string.IsNullOrEmpty(reward2))
                    {
                        var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select2].id);
                        if (collectionRW != null)
                        {
                            reward2 = collectionRW.id;
                        }
                    }
                }
                else
                {
                    select2 = -1;
                }
            }

            listIndexes.Remove(select2);

            // check if is lock the index will be found
            if (isLockedAt(2))
            {
                select3 = opponents.IndexOf(OpponentCells[2].opponent);
                done3 = true;
            }

            // retrieves cheat, if any. otherwise, generate randomly
            if (!string.IsNullOrEmpty(cheat3))
            {
                select3 = opponents.Select(x => x.id).ToList().IndexOf(cheat3);
                if (listIndexes.Contains(select3))
                {
                    reward3 = cheatReward3;
                    if (string.IsNullOrEmpty(reward3))
                    {
                        var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select3].id);
                        if (collectionRW != null)
                        {
                            reward3 = collectionRW.id;
                        }
                    }
                }
                else
                {
                    select3 = -1;
                }
            }

            listIndexes.Remove(select3);

            // generate the ramdom if the index is not found
            if (select1 == -1)
            {
                // The random fill runs after all locked and cheat picks are removed from the pool,
                // so a random pick never takes an index reserved by a later slot.
                select1 = this.randomItemInList(listIndexes);
                listIndexes.Remove(select1);
            }
            if (select2 == -1)
            {
                select2 = this.randomItemInList(listIndexes);
                listIndexes.Remove(select2);
            }
            if (select3 == -1)
            {
                select3 = this.randomItemInList(listIndexes);
                listIndexes.Remove(select3);
            }

            // generate the rewards if the rewards is not found
            if (string.IsNullOrEmpty(reward1))
            {
                var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select1].id);
                if (collectionRW != null)
                {
                    reward1 = collectionRW.id;
                }
            }
            if (string.IsNullOrEmpty(reward2))
            {
                var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select2].id);
                if (collectionRW != null)
                {
                    reward2 = collectionRW.id;
                }
            }
            if (string.IsNullOrEmpty(reward3))
            {
                var collectionRW = _collectionReward.GetCollectionRewardForOpponent(opponents[select3].id);
                if (collectionRW != null)
                {
                    reward3 = collectionRW.id;
                }
            }

            if (isRespin)
            {
                trackUsers.Add(opponents[select1].id);
                trackUsers.Add(opponents[select2].id);
                trackUsers.Add(opponents[select3].id);


                // Compares the number of slots that had a reward before the respin with the number
                // that have one now. For example, 2 rewards before and 3 after sends "1".
                var numberSpinned = data.choosenOpponent.Count(x => !string.IsNullOrEmpty(x.Value.rewardId));
                int numberNewItem = (new List<string> { reward1, reward2, reward3 }).Count(x => !string.IsNullOrEmpty(x));
                _analyticManager.SendAnalyticsEvent("res", "", "", "", (numberNewItem - numberSpinned).ToString(), trackUsers.ToArray());
            }

            // The result is saved before the animation starts, so leaving mid-spin still restores
            // these opponents through GenerateOpponentCell.
            OpponentSelectData opponentSelectData = data;
            opponentSelectData.isSpinned = true;
            opponentSelectData.choosenOpponent.Clear();
            opponentSelectData.choosenOpponent.Add(0, new ChoosenOpponent(opponents[select1].id, reward1));
            opponentSelectData.choosenOpponent.Add(1, new ChoosenOpponent(opponents[select2].id, reward2));
            opponentSelectData.choosenOpponent.Add(2, new ChoosenOpponent(opponents[select3].id, reward3));
            _gameData.SaveProfileData();
            UpdateRespinInfo();

            // Start sequence spin
            int counter = 0;
            // Only the first unlocked slot starts spinning now. Each later slot is started once
            // the one before it settles.
            foreach (var me in OpponentCells)
            {
                if (me.IsLocked)
                {
                    continue;
                }
                me.StartSpin();
                break;
            }
            yield return null;
            CharacterCells[index].ChangeSelectState(true);
            // Each tick waits timeSpin, then moves the highlight to the next cell that is not
            // Locked, wrapping at the end of the grid. On the 30th tick since the last settle, the
            // highlight jumps to the current slot's target index. So each unlocked slot takes 30
            // ticks, or 30 × timeSpin seconds plus the settle delays.
            while (true)
            {
                // highligt the index
                yield return new WaitForSeconds(timeSpin);
                CharacterCells[index].ChangeSelectState(false);
                do
                {
                    index++;
                    if (index >= totalCell)
                    {
                        index = 0;
                    }
                }
                while (CharacterCells[index].Locked);                
                counter++;
                if (counter == 30)
                {
                    // Focus on the index should show
                    if (!done1)
                    {
                        index = select1;
                    }
                    else if (done1 && !done2)
                    {
                        index = select2;
                    }
                    else if (done1 && done2 && !done3)
                    {
                        index = select3;
                    }
                }
                CharacterCells[index].ChangeSelectState(true);
                // While a slot is still spinning it previews whichever opponent is highlighted,
                // using that opponent's collection reward, not the chosen one.
                var bundle = _collectionReward.GetCollectionRewardForOpponent(opponents[index].id);
                var rewardId = bundle != null ? bundle.id : string.Empty;
                if (!done1)
                {
                    OpponentCells[0].Init(opponents[index], rewardId, this);
                }
                else if (!done2)
                {
                    OpponentCells[1].Init(opponents[index], rewardId, this);
                }
                else if (!done3)
                {
                    OpponentCells[2].Init(opponents[index], rewardId, this);
                }

                // Settling needs both conditions, the jump on tick 30 and the target index. The
                // slot then gets the chosen opponent and reward, plays the choose and selection
                // animations with 0.2 s and 0.7 s pauses, and resets the counter before the next
                // slot.
                if (!done1 && index == select1 && counter == 30)
                {
                    done1 = true;
                    counter = 0;
                    OpponentCells[0].Init(opponents[select1], reward1, this);
                    {
                        yield return new WaitForSeconds(0.2f);
                        CharacterCells[index].PlayChoosingAnimation();
                        OpponentCells[0].PlaySelectionAnimation();
                        yield return new WaitForSeconds(0.7f);
                    }
                    // checking lock
                    {
                        // The next slot to start is the first that is not done; locked slots were
                        // already marked done, so they are skipped.
                        if (!done2)
                            OpponentCells[1].StartSpin();
                        else if (!done3)
                            OpponentCells[2].StartSpin();
                    }
                }
                else if (done1 && !done2 && index == select2 && counter == 30)
                {
                    done2 = true;
                    counter = 0;
                    OpponentCells[1].Init(opponents[select2], reward2, this);
                    {
                        yield return new WaitForSeconds(0.2f);
                        CharacterCells[index].PlayChoosingAnimation();
                        OpponentCells[1].PlaySelectionAnimation();
                        yield return new WaitForSeconds(0.7f);
                    }
                    if (!done3)
                        OpponentCells[2].StartSpin();
                }
                else if (done1 && done2 && !done3 && index == select3 && counter == 30)
                {
                    done3 = true;
                    counter = 0;
                    OpponentCells[2].Init(opponents[select3], reward3, this);
                    {
                        yield return new WaitForSeconds(0.2f);
                        CharacterCells[index].PlayChoosingAnimation();
                        OpponentCells[2].PlaySelectionAnimation();
                        yield return new WaitForSeconds(0.7f);
                    }
                }

                // The loop ends only when all three slots are done, then every usable cell is
                // unhighlighted and input is released.
                if (done1 && done2 && done3)
                {
                    break;
                }
            }
            foreach (var cell in CharacterCells)
            {
                if (!cell.Locked)
                {
                    cell.ChangeSelectState(false);
                }
            }
            isSpining = false;
            _gameEvent.Track(846757515, null);
        }

        /// <summary>
        /// Sets up the Play button for the current mode's cost. The icon is hidden for FREE. The
        /// amount label appears only for CURRENCY. WATCH_AD shows the ad icon. The layout is
        /// rebuilt at once so the button resizes to the new content in the same frame.
        /// </summary>
        private void UpdatePlayInfo()
        {
            GameModeCost cost = _matchManager.GetCurrentPlayingMode.Costs;
            playCostIcon.gameObject.SetActive(cost.Type != GameModeCostType.FREE);
            tmpCost.gameObject.SetActive(cost.Type == GameModeCostType.CURRENCY);
            if (cost.Type == GameModeCostType.WATCH_AD)
            {
                playCostIcon.sprite = _itemDatabase.GetCurrencyIcon("Icon_Watch_Ads");
            }
            else if (cost.Type == GameModeCostType.CURRENCY)
            {
                playCostIcon.sprite = _itemDatabase.GetCurrencyIcon(cost.CurrencyId);
                tmpCost.text = "" + (int)cost.Value;
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(buttonPlay.GetComponent<RectTransform>());
        }

        /// <summary>
        /// Before the first spin the button shows the plain spin label with no cost. After it, the
        /// respin cost for the current lock count picks the display: no cost for cheat data, a null
        /// cost or FREE; an ad icon, another label and a smaller font for WATCH_AD; or the currency
        /// icon at native size with the amount for CURRENCY.
        /// </summary>
        private void UpdateRespinInfo()
        {
            OpponentSelectData data = _gameData.GetProfileData<OpponentSelectData>();

            if (!data.isSpinned)
            {
                tmpRespinCostIcon.gameObject.SetActive(false);
                tmpRespinCostLabel.gameObject.SetActive(false);
                tmpSpin.text = _localization.GetString(-472976417);
                tmpSpin.fontSize = 54;
            }
            else
            {
                tmpSpin.text = _localization.GetString(697711954);
                OpponentSelectConfig dataOpponentSelect = _gameData.GetGlobalData<OpponentSelectConfig>();

                GameModeCost cost = dataOpponentSelect.GetRespinCost(lockedCount);
                var dataCheat = _gameData.GetProfileData<OpponentSelectDataCheat>();
                var isCheat = dataCheat != null && dataCheat.choosenOpponent.Count > 0;

                if (isCheat || cost == null || cost.Type == GameModeCostType.FREE)
                {
                    tmpRespinCostIcon.gameObject.SetActive(false);
                    tmpRespinCostLabel.gameObject.SetActive(false);
                    tmpSpin.fontSize = 54;
                }
                else if(cost.Type == GameModeCostType.WATCH_AD)
                {
                    tmpRespinCostIcon.gameObject.SetActive(true);
                    tmpRespinCostIcon.sprite = _itemDatabase.GetCurrencyIcon("Icon_Watch_Ads");
                    tmpRespinCostLabel.gameObject.SetActive(false);
                    tmpSpin.text = _localization.GetString(612898272);
                    tmpSpin.fontSize = 40;
                }
                else if (cost.Type == GameModeCostType.CURRENCY)
                {
                    tmpRespinCostIcon.gameObject.SetActive(true);
                    tmpRespinCostIcon.sprite = _itemDatabase.GetCurrencyIcon(cost.CurrencyId);
                    tmpRespinCostIcon.SetNativeSize();
                    tmpRespinCostLabel.gameObject.SetActive(true);
                    tmpRespinCostLabel.text = cost.Value.ToString();
                    tmpSpin.fontSize = 54;
                }
            }
            LayoutRebuilder.ForceRebuildLayoutImmediate(buttonSpin.GetComponent<RectTransform>());
        }

        public void OpenStore()
        {
            _dialogMgr.Show(Dialogs.Store);
        }

        /// <summary>
        /// Resets the profile's spin data and saves it. The editor context menu offers the same
        /// reset.
        /// </summary>
        [ContextMenu("Clear Saved Spin")]
        public void ClearSavedSpin()
        {
            OpponentSelectData data = _gameData.GetProfileData<OpponentSelectData>();
            data.Clear();
            _gameData.SaveProfileData();
        }

        /// <summary>
        /// Removes the reveal key from every owned character in the set, so the next grid build
        /// reveals them all again.
        /// </summary>
        [ContextMenu("Reset New Character")]
        public void ResetNewCharacter()
        {
            OpponentCharacterSet OpponentCharacterSet = _gameData.GetGlobalData<OpponentCharacterSet>();
            var opponents = OpponentCharacterSet.opponentCharacters;
            for (int i = 0; i < opponents.Count; i++)
            {
                var item = _playerStorage.GetItemWithId(opponents[i].id);
                if (item != null)
                {
                    item.Meta.additionInfo.Remove(KEY_SHOW_UNLOCKED);                    
                }
            }
            _gameData.SaveProfileData();
        }

        /// <summary>
        /// Random.Range with int bounds excludes the upper bound, so any position from 0 to Count -
        /// 1 can be returned.
        /// </summary>
        T randomItemInList<T>(List<T> list)
        {
            var index = Random.Range(0, list.Count);
            return list[index];
        }
        #endregion

        #region IGameEvent functions
        /// <summary>
        /// Matches three event ids. Two of them show or hide the static background unless the
        /// payload is "NarrativeDialog", and the hide case also re-checks for new characters. The
        /// third sets _lockTransition from a "true" or "false" string.
        /// </summary>
        public void HandleEvent(int eventId, object data)
        {
            if (eventId == 1785190918)
            {
                // Appending "" turns a null payload into an empty string, so the comparison cannot
                // fail on null.
                var param = data + "";
                if (!param.Equals("NarrativeDialog"))
                {
                    _modules.ShowStaticBackground();
                }
            }
            else if (eventId == -80951248)
            {
                var param = data + "";
                if (!param.Equals("NarrativeDialog"))
                {                   
                    _modules.HideStaticBackground();
                }
                ChecNewCharacters(null, 0);
            }
            else if (eventId == 443504143)
            {
                bool isLocked = bool.Parse((string)data);
                _lockTransition = isLocked;
            }
        }

        /// <summary>
        /// Applies the same ownership and reveal-key rules as GenerateCharacterCell to the existing
        /// cells and reveals any that have not been shown. It does nothing while a dialog is on
        /// top, so a reveal never plays behind a dialog. The hide-event path in HandleEvent calls
        /// it again later.
        /// </summary>
        void ChecNewCharacters(InventoryItem item, float addedQuantity)
        {
            var dialog = _dialogMgr.TopDialog;
            if(dialog != null)
            {
                return;
            }
            List<CharacterCell> listNewCells = new List<CharacterCell>();
            foreach(var cell in CharacterCells)
            {
                var inven = _playerStorage.GetItemWithId(cell.opponent.id);
                if (inven == null)
                {
                    cell.ChangeLockState(true, false);
                    continue;
                }
                Dictionary<string, string> meta = inven.Meta.additionInfo;
                if (meta.ContainsKey(KEY_SHOW_UNLOCKED))
                {
                    if (meta[KEY_SHOW_UNLOCKED].Equals(TRUE))
                    {
                        cell.ChangeLockState(false, false);
                    }
                    else
                    {
                        cell.ChangeLockState(true, false);
                        listNewCells.Add(cell);
                    }
                }
                else
                {
                    cell.ChangeLockState(true, false);
                    listNewCells.Add(cell);
                }
            }
            // The reveal coroutine starts only when there is something to reveal, because
            // OpenNewCells sets isSpining and would otherwise block input for 1.25 s for nothing.
            if(listNewCells.Count > 0)
            {
                StartCoroutine(OpenNewCells(listNewCells));
            }
        }
        #endregion
    }
}
