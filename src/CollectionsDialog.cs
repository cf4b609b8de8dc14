/*
 * Shows the player's active collections in a dialog, one collection at a time. A list of owned
 * inventory items sits on one side, and the collection's required items are laid out on an arc
 * around a trophy. OnShow builds the collection list and picks the active one. Init then restarts
 * WaitInit, which runs the list and arc loader coroutines side by side and waits for both. A fill
 * goes FillItem, then the collection manager, then the ItemFilled event, then FillItemAnimation; a
 * completion goes BeforeCompleted and Completed to PlayCompletedAnimation. All these paths and the
 * tutorial events share the counter animationCount, and while it is above zero, swiping, the back
 * key and autofill are refused.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using Hearts;using Hearts.UI;using Hearts.UI.GenericDialog;using LanvaTia.App.Localization;using LanvaTia.GameKit;using LanvaTia.GameKit.InventoryManagement;using LanvaTia.App.Core.AssetManagement;using LanvaTia.GameKit.RewardSystem.Reward;using LanvaTia.GameKit.RewardSystem;using LanvaTia.GameKit.Collection.Model;using LanvaTia.GameKit.Collection;using LanvaTia.App.Core.Event;using LanvaTia.GameKit.VirtualGoods;using LanvaTia.App.Core.Data;
using Spine.Unity;

/// <summary>
/// Dialog controller that also receives game events through HandleEvent once Start registers it
/// with the game event manager.
/// </summary>
public class CollectionsDialog : BaseDialog, IGameEventHandler
{
    public const string ITEM_TYPE = "Collection";
    public const string BUNDLE = "gameitem";
    public const string CONTEXT = "Collections_Context";

    //--------------------------------------------------
    // Inspector Members
    //--------------------------------------------------
    public CanvasGroup characterPanel;
    public TextMeshProUGUI tmpCollectionName;
    public TextMeshProUGUI tmpCollectionDescription;
    public Button buttonAutofill;
    public TextMeshProUGUI tmpMessage;
    public GameObject objMessage;
    public AnimationCharacter animationCharacter;
    protected SkeletonGraphic skeletonGraphic;
    public Image trophyAura;
    public Image trophyIcon;
    public Animator animator;

    [Header("Complete Animation")]
    public GameObject particleCompleted;
    public TextMeshProUGUI tmpCollectionCompleted;
    public TextMeshProUGUI tmpRewardAnimation;
    public Image imageRewardAnimation;
    public CanvasGroup groupRewardAnimation;

    public Image imageRewardFlying;
    public UIBankRollUser bankroll;
    public Image diamondInBankroll;

    [Header("Items in LIST")]
    public Transform listParent;
    public GameObject prefabItemInList;

    [Header("Items in CIRCLE")]
    public Transform circleParent;
    public GameObject childRotater;
    public GameObject childRotaterBack;
    public GameObject prefabItemInCircle;

    [Header("Tutorial Button Control")]
    public Button tutLeftArrow;
    public Button tutRightArrow;
    public Button tutExitBtn;

    [Space]
    public Transform flyingParent;
    //--------------------------------------------------
    // Members
    //--------------------------------------------------
    [Inject] protected DiContainer _diContainer;
    [Inject] protected GameData _gameData;
    [Inject] protected PurchaseManager _purchase;
    [Inject] protected LanvaTia.GameKit.Store.StoreManager _storeManager;
    [Inject] protected RewardManager _rewardManager;
    [Inject] protected PlayerStorage _playerStorage;
    [Inject] protected DialogManager _dialog;
    [Inject] protected LocalizationManager _localization;
    [Inject] protected AdvertisementManager _advertisement;
    [Inject] protected AssetManager _assetManager;
    [Inject] protected LanvaTia.GameKit.Collection.CollectionManager _collectionManager;
    [Inject] protected GameEventManager _gameEvent;
    [Inject] protected GameItemDatabase _itemDatabase;

    protected bool firstTimeShowed = true;
    protected List<LanvaTia.GameKit.Collection.Model.CollectionInventoryItem> listCollections;
    /// <summary>
    /// Static, so the chosen collection is shared by every instance and is kept between openings;
    /// OnShow keeps it only if it is still in the freshly built list.
    /// </summary>
    protected static LanvaTia.GameKit.Collection.Model.CollectionInventoryItem activeCollection;
    /// <summary>
    /// Lock counter: WaitInit, each fill animation, the completion sequence and the tutorial "on"
    /// event each add one and remove it when done. Any value above zero blocks swipes, the back key
    /// and AutoFill.
    /// </summary>
    protected int animationCount = 0;
    /// <summary>
    /// Raised and lowered by the tutorial on/off events; while above zero, FillItem and the back
    /// key do nothing.
    /// </summary>
    protected int tutorialBlock = 0;
    /// <summary>
    /// Raised only when the tutorial event carries the string "tutorial"; blocks OnNext and
    /// OnPrevious.
    /// </summary>
    protected int tutorialSwifeBlock = 0;
    /// <summary>
    /// Last message passed to the character view; LoadCharacter compares by reference to skip
    /// replaying the same message.
    /// </summary>
    protected LanvaTia.GameKit.Collection.Model.CollectionProgressMessage lastMessage;
    /// <summary>
    /// Every UIBankRollUser found at Start; Start hides all but this dialog's own, and OnDestroy
    /// shows them again.
    /// </summary>
    protected UIBankRollUser[] allBankRolls;
    /// <summary>
    /// Collection id asked for by a SetCurrentCollection event before it was in the list; the next
    /// OnShow selects it and clears this.
    /// </summary>
    protected string _currentCollection;

    //--------------------------------------------------
    // Coroutine Members
    //--------------------------------------------------
    private Coroutine waitInitCoroutine;
    private Coroutine loadItemInListCoroutine;
    private Coroutine loadItemInCircleCoroutine;

    //--------------------------------------------------
    // Tables
    //--------------------------------------------------
    public List<CollectionItemHandler> listItems = new List<CollectionItemHandler>();
    /// <summary>
    /// Pooled arc slot handlers, reused by index like listItems.
    /// </summary>
    public List<InCollectionItemHandler> circleItems = new List<InCollectionItemHandler>();

    //--------------------------------------------------
    // Constant Members
    //--------------------------------------------------
    public const float ANGLE = 45;
    /// <summary>
    /// Angle in degrees that the arc is centred on.
    /// </summary>
    public const float CENTER = 90;
    //--------------------------------------------------
    // Static Methods
    //--------------------------------------------------
    static bool hasStoryRunning = false;

    /*
    * Select active Collection
    * This function must call before open dialog.
    */
    public static void SetActiveCollection(LanvaTia.GameKit.Collection.Model.CollectionInventoryItem collection)
    {
        // Only stores the reference; OnShow still replaces it if it is null or not among the
        // active collections.
        activeCollection = collection;
    }

    //--------------------------------------------------
    // MonoBehavior Callback
    //--------------------------------------------------
    public void Start()
    {
        // Refreshes every row on any inventory change so the counts stay current; OnDestroy
        // removes this handler.
        _playerStorage.Inventory.OnItemUpdate += OnInventoryItemUpdate;
        particleCompleted.SetActive(false);

        // Spins the trophy aura one full turn every 40 seconds, looping forever; LocalAxisAdd with
        // Incremental loops keeps adding -360 so the motion never jumps back.
        trophyAura.transform.DORotate(new Vector3(0, 0, -360), 40f, RotateMode.LocalAxisAdd)
            .SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);

        // Scene-wide search done once; the array is reused to pause and restore every bankroll
        // during the completion sequence.
        allBankRolls = FindObjectsOfType<UIBankRollUser>();
        foreach (var bankRoll in allBankRolls)
        {
            bankRoll.gameObject.SetActive(bankRoll == bankroll);
        }
        _gameEvent.AddListener(this);

        var heartInput = CurrentHeartInput();
        if (heartInput != null)
        {
            // Removing before adding keeps a single subscription, since OnShow hooks the same
            // handler again.
            heartInput.OnSwipe -= OnSwipe;
            heartInput.OnSwipe += OnSwipe;
        }
    }

    /// <summary>
    /// The swipe hookup depends on the current input module being the game's own module. Without
    /// an event system this is null and swiping does nothing.
    /// </summary>
    private static HeartInput CurrentHeartInput()
    {
        var eventSystem = UnityEngine.EventSystems.EventSystem.current;
        return eventSystem != null ? (HeartInput)eventSystem.currentInputModule : null;
    }

    public void OnDestroy()
    {
        _playerStorage.Inventory.OnItemUpdate -= OnInventoryItemUpdate;
        foreach (var bankRoll in allBankRolls)
        {
            if (bankRoll != null && bankRoll.gameObject != null)
            {
                bankRoll.gameObject.SetActive(true);
            }
        }

        _gameEvent.RemoveListener(this);
    }

    public void Update()
    {
    }

    //--------------------------------------------------
    // Methods
    //--------------------------------------------------
    public void OpenStore()
    {
        _moduleManager.Show(Dialogs.Store);
    }

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        // Only collections of type Active are listed; their order sets the order of swiping.
        listCollections = _collectionManager.GetActiveCollection().Where(x => x.Type == CollectionType.Active).ToList();

        // A pending id left by an earlier SetCurrentCollection event wins. For example, with
        // pending id "b" and the list [a, b, c], index 1 is picked and the pending id is cleared
        // so it is used once.
        int index = listCollections.FindIndex(x => x.CollectionId == _currentCollection);
        if (index >= 0)
        {
            activeCollection = listCollections[index];
            _currentCollection = string.Empty;
        }
        else if (activeCollection == null || listCollections.IndexOf(activeCollection) < 0)
        {
            // Falls back to the first collection; with an empty list activeCollection becomes null
            // and the loaders exit at once.
            activeCollection = listCollections.FirstOrDefault();
        }

        Init();
        // These subscriptions are matched by the removals in OnHide, so events only reach the
        // dialog while it is shown.
        _collectionManager.CollectionActivated += OnCollectionActivation;
        _collectionManager.ItemFilled += CollectionItemFilled;
        _collectionManager.BeforeCompleted += OnBeforeCollectionCompleted;
        _collectionManager.Completed += OnCollectionCompleted;
        _collectionManager.ProgressionMessage += OnMessageChanged;
        var heartInput = CurrentHeartInput();
        if (heartInput != null)
        {
            heartInput.OnSwipe -= OnSwipe;
            heartInput.OnSwipe += OnSwipe;
        }
    }

    void OnCollectionActivation(string collectionId)
    {
        // A reload while an animation runs would restart the loaders under it, so the reload waits
        // until the lock counter drops to zero.
        if (animationCount > 0)
        {
            StartCoroutine(WaitForEndAnimationAndReload(collectionId));
        }
        else
        {
            Reload(collectionId);
        }
    }

    IEnumerator WaitForEndAnimationAndReload(string newCollectionId)
    {
        // Polls once per frame; the reload runs on the first frame the counter reads zero.
        while (animationCount > 0)
        {
            yield return null;
        }

        Reload(newCollectionId);
    }

    void Reload(string newCollectionId)
    {
        // Appends the newly activated collection only if no listed entry has its id, then rebuilds
        // the view for the current active collection.
        var newCollection = _collectionManager.GetActiveCollection().FirstOrDefault(x => x.CollectionId == newCollectionId);
        if (listCollections.All(x => x.CollectionId != newCollectionId))
        {
            listCollections.Add(newCollection);
        }
        Init();
    }

    public override void OnHide(params object[] args)
    {
        base.OnHide(args);
        _collectionManager.CollectionActivated -= OnCollectionActivation;
        _collectionManager.ItemFilled -= CollectionItemFilled;
        _collectionManager.BeforeCompleted -= OnBeforeCollectionCompleted;
        _collectionManager.Completed -= OnCollectionCompleted;
        _collectionManager.ProgressionMessage -= OnMessageChanged;
        var heartInput = CurrentHeartInput();
        if (heartInput != null)
        {
            heartInput.OnSwipe -= OnSwipe;
        }
        // Lets the collection manager re-enable repeatable collections once the dialog is closed.
        _collectionManager.ReactiveRepeatableCollections();
    }

    public override void OnBackKeyPressed()
    {
        // Closing is refused during any animation, while the tutorial has disabled the exit
        // button, or during a tutorial block.
        if (animationCount > 0) return;

        if (!tutExitBtn.enabled || !tutExitBtn.interactable) {
            return;
        }

        if(tutorialBlock > 0)
        {
            return;
        }

        base.OnBackKeyPressed();
    }

    public void OnMessageChanged(string collectionId, CollectionProgressMessage message)
    {
        // Messages for collections other than the active one are ignored.
        if (!collectionId.Equals(activeCollection.CollectionId)) return;
        // A null message is replaced by the manager's current progress message for the collection.
        if (message == null)
        {
            message = _collectionManager.GetProgressMessageForCollection(collectionId);
        }

        if (message == null)
        {
            message = _collectionManager.GetProgressMessageForCollection(activeCollection.CollectionId);
        }
        // Completed messages and messages at 100% or more are left to PlayCompletedAnimation,
        // which shows the completion message itself.
        if (message != null && message.Type != MessageEventType.Completed && message.PercentageComplete < 1.0f)
        {
            LoadCharacter(message);
        }
    }

    //--------------------------------------------------
    // Inventory Interactive
    //--------------------------------------------------
    public void OnInventoryItemUpdate(InventoryItem addedItem, float addedQuantity)
    {
        // Refresh is called on every pooled row, including hidden ones.
        foreach (var item in listItems)
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Restarts the whole view load; safe to call again while a load is still running.
    /// </summary>
    [ContextMenu("Init")]
    public void Init(System.Action onCompleted = null)
    {
        // Stopping a running WaitInit skips its own decrement. That decrement is made here so the
        // dialog does not stay locked.
        if (waitInitCoroutine != null)
        {
            // Stopping WaitInit here skips its own decrement, so the counter is lowered to keep
            // the dialog from staying locked.
            StopCoroutine(waitInitCoroutine);
            waitInitCoroutine = null;
            animationCount--;
        }

        if (loadItemInListCoroutine != null)
        {
            // The loader coroutines are stopped too, so rows and slots from the previous
            // collection stop being filled in.
            StopCoroutine(loadItemInListCoroutine);
            loadItemInListCoroutine = null;
        }

        if (loadItemInCircleCoroutine != null)
        {
            StopCoroutine(loadItemInCircleCoroutine);
            loadItemInCircleCoroutine = null;
        }

        waitInitCoroutine = StartCoroutine(WaitInit(onCompleted));
    }

    public IEnumerator WaitInit(System.Action onCompleted = null)
    {
        int completedCounter = 0;

        // Holds the lock for the whole load; both exits near the end lower it again.
        animationCount++;
        yield return null;
        // Both loaders run side by side, and each adds one to completedCounter when it finishes,
        // so the loop further down waits for a count of 2.
        loadItemInListCoroutine = StartCoroutine(LoadItemInList(() =>
        {
            completedCounter++;
        }));
        loadItemInCircleCoroutine = StartCoroutine(LoadItemInCircle(() =>
        {
            completedCounter++;
        }));
        // Character is loaded right away rather than after the loaders, so the speech bubble
        // appears while the items are still filling in.
        LoadCharacter();

        bool isAutofill = false;

        yield return null;
        if (activeCollection != null)
        {
            // Database lookup by id; a missing entry gives an empty name and counts as not Story.
            var collection = _collectionManager.Database.GetCollectionWithId(activeCollection.CollectionId);
            tmpCollectionName.text = collection != null ? collection.Name : string.Empty;

            var isCompleted = activeCollection.IsCompleted;
            // Fades the aura in only when the collection is completed and the aura is not yet
            // fully visible, and fades it out otherwise; this avoids restarting a fade that has
            // already reached its target.
            if (isCompleted)
            {
                if (trophyAura.color.a < 1)
                {
                    trophyAura.DOFade(1, 0.35f);
                }
            }
            else
            {
                if (trophyAura.color.a > 0)
                {
                    trophyAura.DOFade(0, 0.35f);
                }
            }


            // Story collections fill themselves, so they hide the autofill button; a completed
            // collection hides it as well.
            isAutofill = collection != null && collection.Type == CollectionGroupType.Story;
            buttonAutofill.gameObject.SetActive(!isAutofill && !isCompleted);
            // Description and completed label swap places by scaling to zero rather than being
            // deactivated; PlayCompletedAnimation animates the same scales.
            tmpCollectionDescription.transform.localScale = isCompleted ? Vector3.zero : Vector3.one;
            tmpCollectionCompleted.transform.localScale = isCompleted ? Vector3.one : Vector3.zero;
        }

        yield return new WaitForSeconds(0.2f);

        // The first load after creation waits an extra 0.5 s, 0.7 s in total before checking the
        // loaders.
        if (firstTimeShowed)
        {
            yield return new WaitForSeconds(0.5f);
            firstTimeShowed = false;
        }

        // Waits until both loaders have reported back.
        while (completedCounter < 2)
        {
            yield return null;
        }

        // For Story collections the lock is lowered before AutoFill, which returns early while the
        // counter is above zero.
        if (isAutofill)
        {
            yield return new WaitForSeconds(.3f);
            waitInitCoroutine = null;
            animationCount--;
            AutoFill();
        }
        else
        {
            waitInitCoroutine = null;
            animationCount--;
        }

        onCompleted.Do();
    }

    //--------------------------------------------------
    // Swipe
    //--------------------------------------------------
    public void OnSwipe(MoveDirection direction)
    {
        // Swipes are ignored while the dialog is invisible or not interactable.
        if (canvasGroup.alpha <= 0 || !canvasGroup.interactable) return;
        // A left swipe calls OnNext and a right swipe calls OnPrevious.
        if (direction == MoveDirection.Left)
        {
            OnNext();
        }
        else if (direction == MoveDirection.Right)
        {
            OnPrevious();
        }
    }

    public void OnPrevious()
    {
        // Steps one place forward in listCollections and wraps to the start. For example, with 3
        // collections and index 2, index becomes 3 and wraps to 0. The event is tracked with -1.
        if (tutorialSwifeBlock > 0) return;

        if (animationCount > 0) return;
        // With one collection or none there is nothing to switch to.
        if (listCollections.Count <= 1) return;

        int index = listCollections.IndexOf(activeCollection);

        index++;
        if (index >= listCollections.Count)
        {
            index = 0;
        }
        activeCollection = listCollections[index];

        Init();
        _gameEvent.Track(Event.CollectionSwipe, -1);
    }

    public void OnNext()
    {
        // Steps one place back in listCollections and wraps to the end. For example, with 3
        // collections and index 0, index becomes -1 and then 2. The event is tracked with 1.
        if (tutorialSwifeBlock > 0) return;

        if (animationCount > 0) return;
        if (listCollections.Count <= 1) return;

        int index = listCollections.IndexOf(activeCollection);
        index--;
        if (index < 0)
        {
            index = listCollections.Count - 1;
        }
        activeCollection = listCollections[index];

        Init();
        _gameEvent.Track(Event.CollectionSwipe, 1);
    }

    //--------------------------------------------------
    // Character
    //--------------------------------------------------

    public void LoadCharacter(CollectionProgressMessage message = null)
    {
        if (activeCollection == null) return;

        // Fetched once and cached; the starting animation is set to Idle before the first message
        // is applied.
        if (skeletonGraphic == null)
        {
            skeletonGraphic = animationCharacter.GetComponent<SkeletonGraphic>();
            skeletonGraphic.startingAnimation = "Idle";
        }

        if (message == null)
        {
            message = _collectionManager.GetProgressMessageForCollection(activeCollection.CollectionId);
        }

        // With no message at all, both the character and the speech bubble are hidden.
        if (message == null)
        {
            animationCharacter.gameObject.SetActive(false);
            objMessage.SetActive(false);
            return;
        }

        // The same message object is not replayed, so repeated progress events do not restart the
        // pop-in and character animation.
        if (message == lastMessage) return;
        lastMessage = message;

        // The bubble shows only when there is text, and each new message pops it from half scale
        // to full with an overshoot ease.
        objMessage.SetActive(!string.IsNullOrEmpty(message.Message));
        tmpMessage.text = message.Message;

        objMessage.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        objMessage.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        if (!string.IsNullOrEmpty(message.CharacterId))
        {
            // Looks up the character id in the global opponent character set; if no character is
            // found, the character keeps whatever state it was already in.
            Hearts.OpponentCharacter character = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>().Find(message.CharacterId);
            if (character != null)
            {
                BundleAI bundleAI = _assetManager.LoadAsset<BundleAI>("ai_avatar", character.assetName, true);
                // The character is hidden while its skeleton is swapped and shown again once the
                // animation is set.
                animationCharacter.gameObject.SetActive(false);
                animationCharacter.LoadAnim(bundleAI.skeletonCharacter);

                string animationName;
                if (!string.IsNullOrEmpty(message.AnimationName))
                {
                    animationName = message.AnimationName;
                    animationCharacter.PlayAnimation(animationName);
                }
                else
                {
                    // Without an animation name the character plays Idle, with the extra true
                    // argument.
                    animationName = "Idle";
                    animationCharacter.PlayAnimation(animationName, true);
                }
                // The starting animation is kept in step with what is playing.
                skeletonGraphic.startingAnimation = animationName;
                animationCharacter.gameObject.SetActive(true);
            }
        }
        else
            animationCharacter.gameObject.SetActive(false);
    }

    //--------------------------------------------------
    // Items Charting
    //--------------------------------------------------
    public IEnumerator LoadItemInList(System.Action onCompleted = null)
    {
        // With no active collection the loader reports completion at once, so WaitInit does not
        // wait forever.
        if (activeCollection == null) { onCompleted.Do(); yield break; }

        List<InventoryItem> items = _collectionManager.GetRequireItemInInventoryForCollection(activeCollection.CollectionId);

        // All pooled rows are hidden first; only the first items.Count rows are shown again below.
        foreach (var item in listItems)
        {
            item.gameObject.SetActive(false);
        }

        yield return null;

        for (int i = 0; i < items.Count; i++)
        {
            CollectionItemHandler handler = null;
            if (i < listItems.Count)
            {
                handler = listItems[i];
            }
            else
            {
                // The pool grows only when this collection needs more rows than earlier ones did;
                // Zenject injects the new row's components before use.
                var clone = GameObject.Instantiate(prefabItemInList);
                clone.transform.SetParent(listParent);
                clone.transform.localPosition = Vector3.zero;
                clone.transform.localScale = Vector3.one;

                _diContainer.InjectGameObject(clone);

                handler = clone.GetComponent<CollectionItemHandler>();
                listItems.Add(handler);
            }

            handler.gameObject.SetActive(true);
            // Sibling order follows the order of the item list, so reused rows line up even when
            // they were created for another collection.
            handler.transform.SetSiblingIndex(i);

            // Tapping a row asks to fill exactly one unit.
            handler.Setup(items[i], h =>
            {
                FillItem(h, 1);
            });

            // Rows appear 0.1 s apart.
            yield return new WaitForSeconds(0.1f);
        }

        onCompleted.Do();
    }

    public IEnumerator LoadItemInCircle(System.Action onCompleted = null)
    {
        // Same early exit as the list loader, so completedCounter still reaches 2.
        if (activeCollection == null) { onCompleted.Do(); yield break; }

        VirtualGoodsConfig virtualGoods = _gameData.GetGlobalData<VirtualGoodsConfig>();
        List<CollectionItem> items = _collectionManager.GetRequireItemForCollection(activeCollection.CollectionId);
        var detail = _collectionManager.Database.GetCollectionWithId(activeCollection.CollectionId);
        tmpCollectionDescription.text = detail != null ? detail.Description : string.Empty;

        var currencieIcon = _itemDatabase.GetCurrencyIcon(activeCollection.CollectionId);
        // The trophy resets to plain white at normal scale with no additive glow, undoing the
        // completion animation from a previous collection; it is hidden when the collection has no
        // currency icon.
        var trophyAdditive = trophyIcon.GetComponent<ImageAdditive>();
        trophyAdditive._addictiveValue = 0;
        trophyIcon.color = Color.white;
        trophyIcon.transform.localScale = Vector3.one;
        trophyIcon.gameObject.SetActive(currencieIcon != null);
        if (currencieIcon != null)
        {
            trophyIcon.sprite = currencieIcon;
        }

        yield return null;
        // Clear is called on every pooled slot before it is hidden, so stale data does not show in
        // slots that are reused.
        foreach (var item in circleItems)
        {
            item.Clear();
            item.gameObject.SetActive(false);
        }

        // Spreads the items evenly around CENTER. For example, 3 items give total 90, half 45 and
        // begin 135, so the angles are 135, 90 and 45. A single item gets 90 exactly.
        float total = (items.Count - 1) * ANGLE;
        float haft = total / 2;
        float begin = CENTER + haft;

        for (int i = 0; i < items.Count; i++)
        {
            if (i >= circleItems.Count)
            {
                var newItem = GameObject.Instantiate(prefabItemInCircle);
                _diContainer.InjectGameObject(newItem);
                var handler = newItem.GetComponent<InCollectionItemHandler>();
                circleItems.Add(handler);
            }

            // The rotater pair is turned to this slot's angle, with childRotaterBack given the
            // opposite angle, and then used as a temporary parent to place the slot.
            float angle = begin - i * ANGLE;
            childRotater.transform.localEulerAngles = new Vector3(0, 0, angle); ;
            childRotaterBack.transform.localEulerAngles = new Vector3(0, 0, -angle);

            var clone = circleItems[i].gameObject;
            clone.transform.SetSiblingIndex(i);
            // The slot is zeroed under childRotaterBack and then moved to circleParent; SetParent
            // keeps world position by default, so the slot stays where it was placed for this
            // angle.
            clone.transform.SetParent(childRotaterBack.transform);
            
            clone.transform.localPosition = Vector3.zero;
            clone.transform.localScale = Vector3.one;
            clone.transform.localEulerAngles = Vector3.zero;
            clone.transform.SetParent(circleParent);
            

            circleItems[i].gameObject.SetActive(true);
            circleItems[i].SetupBlueBackground(items[i].IsCompleted);
        }

        // Data setup is a second pass one frame after placement, so all slots are positioned
        // before their contents fill in 0.1 s apart.
        yield return null;

        for (int i = 0; i < items.Count; i++)
        {
            var handler = circleItems[i];
            // Matches each collection item to the global virtual goods entry with the same item
            // id; it is null when none match.
            var inventoryItem = virtualGoods.virtualGoods.FirstOrDefault(x => x.ItemId == items[i].Id);
            handler.Setup(items[i], inventoryItem);
            yield return new WaitForSeconds(0.1f);
        }

        onCompleted.Do();
    }

    public void OnBeforeCollectionCompleted(string collectionId)
    {
        // Pauses every bankroll before the reward is granted, so balances do not update
        // mid-animation; the matching decrement is in the final reward callback of
        // PlayCompletedAnimation.
        foreach (var bankroll in allBankRolls)
        {
            bankroll.pauseRequest++;
        }
    }

    public void OnCollectionCompleted(string collectionId, List<LanvaTia.GameKit.RewardSystem.Reward.Reward> rewards)
    {
        PlayCompletedAnimation();
    }

    [ContextMenu("Play Completed")]
    public void PlayCompletedAnimation()
    {
        // Holds the lock for the whole sequence, which only releases it inside the reward
        // animation callback at the end.
        animationCount++;
        var detail = _collectionManager.Database.GetCollectionWithId(activeCollection.CollectionId);
        bool hasReward = !string.IsNullOrEmpty(detail != null ? detail.RewardBundle : string.Empty);
        tmpRewardAnimation.gameObject.SetActive(hasReward);
        imageRewardAnimation.gameObject.SetActive(hasReward);

        var rewardData = _rewardManager.GetDisplayBundle(detail != null ? detail.RewardBundle : string.Empty);

        tmpRewardAnimation.text = rewardData.quanity;
        imageRewardAnimation.sprite = rewardData.icon;

        var trophyAdditive = trophyIcon.GetComponent<ImageAdditive>();

        // Makes a faded-out copy of each visible slot icon with its own material copy, so the glow
        // applied below leaves the original icons unchanged.
        var listImages = circleItems.Where(x => x.gameObject.activeSelf).Select(x =>
        {
            var clone = Instantiate(x.imageIcon);
            clone.transform.SetParent(x.imageIcon.transform.parent);
            clone.transform.localPosition = x.imageIcon.transform.localPosition;
            clone.transform.localScale = x.imageIcon.transform.localScale;
            clone.material = Instantiate(x.imageIcon.material);
            clone.color = new Color(1, 1, 1, 0);
            return clone;
        }).ToList();

        // Timeline: at 2 s the copies fade in and glow, and at 3.5 s they fly to the trophy.
        // Cleanup follows count × 0.2 + 1.25 s later, so with 4 copies it runs at 5.55 s. The
        // reward step comes 1.5 s after that.
        DOTween.Sequence()
            .AppendInterval(2)
            .AppendCallback(() =>
            {
                _gameEvent.Track(Event.la_dialogue_congrats_sfx1_scene103, null);
                foreach (var image in listImages)
                {
                    image.DOFade(1, 0.5f);
                    image.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 1f).SetDelay(0.5f);
                }
                trophyIcon.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 1f).SetDelay(0.5f);
                // Tweens the additive glow from 0 to 1 over 0.75 s on the trophy and on every
                // copy.
                DOTween.To(() =>
                    {
                        return 0f;
                    },
                    (float f) =>
                    {
                        trophyAdditive._addictiveValue = f;
                        foreach (var image in listImages)
                        {
                            var innerAdditive = image.GetComponent<ImageAdditive>();
                            innerAdditive._addictiveValue = f;
                        }
                    },
                    1, 0.75f);
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                // Each copy starts 0.25 s after the previous one. With 4 copies the starts are 0,
                // 0.25, 0.5 and 0.75 s, and the last one lands 1.5 s in.
                float delay = 0;
                
                foreach (var image in listImages)
                {
                            image.transform
                                .DOMove(trophyIcon.transform.position, 0.75f)
                                .SetEase(Ease.InSine)
                                .SetDelay(delay)
                                .OnComplete(() =>
                                {
                                    _gameEvent.Track(Event.la_dialogue_congrats_sfx2_scene104, null);
                                    trophyIcon.transform.DOPunchScale(new Vector3(.5f, .5f, .5f), 0.2f, 1, 1);
                                    // Turning the particle object off and on restarts the burst
                                    // for every copy that lands.
                                    particleCompleted.gameObject.SetActive(false);
                                    particleCompleted.gameObject.SetActive(true);
                                    
                                    image.transform.DOScale(0, 0.2f);
                                });
                            delay += 0.25f;
                }

            })
            .AppendInterval(listImages.Count * 0.2f + 0.75f)
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                _gameEvent.Track(Event.la_dialogue_congrats_sfx3_scene105, null);
                foreach (var image in listImages)
                {
                    Destroy(image.gameObject);
                }
                // Shows the completed state: aura fades in, the description shrinks away, the
                // completed label grows in, and the trophy glow fades back to 0.
                trophyAura.DOFade(1, 0.75f);
                tmpCollectionDescription.transform.DOScale(Vector3.zero, 0.35f);
                tmpCollectionCompleted.transform.DOScale(Vector3.one, 1).SetEase(Ease.OutElastic);

                DOTween.To(() =>
                    {
                        return 1f;
                    },
                    (float f) =>
                    {
                        trophyAdditive._addictiveValue = f;
                    },
                    0, 0.75f);

                // Prefers the collection's own Completed message, then the manager's progress
                // message, and plays the Positive Reaction animation when there is neither.
                var message = detail != null ? detail.GetMessageByType(MessageEventType.Completed) : null;
                if (message != null)
                {
                    LoadCharacter(message);
                }
                else
                {
                    message = _collectionManager.GetProgressMessageForCollection(activeCollection.CollectionId);
                    if(message != null)
                    {
                        LoadCharacter(message);
                    } else
                    {
                        animationCharacter.PlayAnimation("Positive Reaction");
                    }
                }
            })
            .AppendInterval(1.5f)
            .AppendCallback(() =>
            {
                trophyIcon.transform.DOScale(Vector3.one, 2);
                _gameEvent.Track(Event.la_dialogue_congrats_sfx4_scene106, null);
                // Everything after the reward popups runs in this callback: the lock and bankroll
                // pauses are released before a repeatable collection is reactivated and reloaded.
                _rewardManager.QueryForRewardAnimation(LanvaTia.GameKit.RewardSystem.BundleRewardGiveType.POPUP_SEQUENCE, () =>
                {
                    animationCount--;
                    foreach (var bankroll in allBankRolls)
                    {
                        bankroll.pauseRequest--;
                    }


                    if (detail.Repeatable)
                    {
                        _collectionManager.ReactiveRepeatableCollections();
                        Init();
                    }
                    _gameEvent.Track(Event.ShowCollectionCompleteDialog, activeCollection.CollectionId);
                });
            });
    }

    public void CollectionItemFilled(string collectionId, List<CollectionFillInfo> fillInfo)
    {
        // Fill events for any collection other than the one on screen are logged and dropped.
        if (activeCollection.CollectionId != collectionId)
        {
            Debug.LogError("Not same collectionId");
            return;
        }

        foreach (var info in fillInfo)
        {
            // Finds the arc slot and the list row for each filled item id and animates one flight
            // per fill.
            var itemInCircle = circleItems.FirstOrDefault(x => x.collectionItem.Id == info.ItemFillId);
            var itemInList = listItems.FirstOrDefault(x => x.inventoryItem.ItemId == info.ItemFillId);

            FillItemAnimation(itemInList, itemInCircle, info.ItemFillQuantity);
        }
    }

    public void FillItem(CollectionItemHandler itemInList, int numberToFill = -1)
    {
        // Refuses during a tutorial block, when the row has no item or a quantity below 1, or when
        // the matching arc slot is missing or already completed.
        if(tutorialBlock > 0)
        {
            return;
        }

        if (itemInList.inventoryItem == null || itemInList.inventoryItem.Quantity < 1)
        {
            return;
        }

        var itemInCircle = circleItems.FirstOrDefault(x => x.collectionItem.Id == itemInList.inventoryItem.ItemId);
        if (itemInCircle == null || itemInCircle.collectionItem.IsCompleted)
        {
            return;
        }

        // Only asks the manager to fill; the visual update comes back through the ItemFilled event
        // into FillItemAnimation.
        _collectionManager.FillItemToCollection(activeCollection.CollectionId, itemInList.inventoryItem.ItemId, numberToFill);
    }


    public void FillItemAnimation(CollectionItemHandler itemInList, InCollectionItemHandler itemInCircle, int addNumber)
    {
        // Holds the lock until the flight has finished, 1.7 s after it starts.
        animationCount++;
        _gameEvent.Track(Event.la_dialogue_main_8_gain_lips_sfx1_scene88, null);

        //Do animation

        var pos = itemInList.imageIcon.transform.position;
        var imageClone = Instantiate(itemInList.imageIcon);
        // Centres the pivot on the copy so it spins around its middle while flying.
        imageClone.rectTransform.pivot = new Vector2(0.5f, 0.5f);
        var clone = imageClone.transform;
        clone.SetParent(flyingParent);
        clone.position = pos;
        clone.localScale = Vector3.one;

        var start = clone.transform.position;

        var end = itemInCircle.imageIcon.transform.position;
        // Vertical distance the hop is measured against.
        float deltaY = Mathf.Abs(end.y - start.y);

        // X moves straight to the slot while a separate Y tween adds an arc.
        clone.transform.DOMoveX(end.x, 1f);
        DOTween.To(() => {
            return start.y;
        },
        (float f)=> {
            // The offset follows a sine curve: zero at the start and end, and 1.5 units at the
            // midpoint. For example, with start.y 0 and end.y 4, f = 2 gives ratio 0.5 and y = 2 +
            // 1.5 = 3.5.
            float middle = Mathf.Abs(f - start.y);
            float ratio = middle / deltaY;
            float newY = 1.5f * Mathf.Sin(ratio * Mathf.PI );

            var tempPos = clone.transform.position;
            tempPos.y = f + newY;
            clone.transform.position = tempPos;
        },
        end.y, 1f);
        clone.DOScale(new Vector3(0.95f, 0.95f, 0.95f), 1);
        clone.DOLocalRotate(new Vector3(0, 0, -359f), 1f, RotateMode.LocalAxisAdd);

        imageClone.color = new Color(1f, 1f, 1f, 0);
        // Fades in over 0.2 s. At 0.9 s both views refresh and the slot plays its fill effect, the
        // copy fades out by 1.0 s and is destroyed at 1.2 s, and the lock is released at 1.7 s.
        DOTween.Sequence().Append(imageClone.DOFade(1, 0.2f))
            .AppendInterval(0.7f).AppendCallback(() =>
            {
                itemInList.Refresh();
                itemInCircle.Refresh();
                itemInCircle.PlayAnimationFill(addNumber);
            })
            .Append(imageClone.DOFade(0, 0.1f))
            .AppendInterval(0.2f)
            .AppendCallback(() =>
            {
                GameObject.Destroy(imageClone.gameObject);
            })
            .AppendInterval(0.5f)
            .AppendCallback(() =>
            {
                animationCount--;
            });
    }

    public void AutoFill()
    {
        // Fills list rows by index, one for each visible arc slot, using the default amount; each
        // FillItem call applies its own guards.
        if (animationCount > 0) return;
        _gameEvent.Track(Event.TutorialCollectionAutofill, null);

        // Only visible slots are counted, so hidden pooled slots from a larger collection are
        // ignored.
        var count = circleItems.Count(x => x.gameObject.activeSelf);

        for (int index = 0; index < count; index++)
        {
            if (index < listItems.Count)
            {
                var itemInList = listItems[index];
                FillItem(itemInList);
            }
        }
    }

    //--------------------------------------------------
    // Game Event Handler
    //--------------------------------------------------
    public void HandleEvent(int eventId, object data)
    {
        if (eventId == Event.OnFadeInTutorial)
        {
            // The tutorial fade events show and hide the character panel by alpha only.
            characterPanel.alpha = 1;
        }
        else if(eventId == Event.OnFadeOutTutorial)
        {
            characterPanel.alpha = 0;
        }
        else if (eventId == Event.SetTutorialCollectionActiveOn)
        {
            // Tutorial "on" locks animations and fills, and also swipes when the data is
            // "tutorial"; the "off" event undoes exactly the same increments.
            animationCount++;
            tutorialBlock++;
            if (data != null && (string)data == "tutorial") tutorialSwifeBlock++;
        } else if (eventId == Event.SetTutorialCollectionActiveOff)
        {
            animationCount--;
            tutorialBlock--;
            if (data != null && (string)data == "tutorial") tutorialSwifeBlock--;
        }
        else if (eventId == Event.SetCurrentCollection)
        {
            // Switches to the given collection if it is listed and not already active. Otherwise
            // the id is kept for the next OnShow and an error is logged.
            var index = listCollections.FindIndex(x => x.CollectionId == data.ToString());
            if (index >= 0)
            {
                var collection = listCollections[index];
                if (!activeCollection.CollectionId.Equals(collection.CollectionId))
                {
                    activeCollection = collection;
                    Init();
                    _gameEvent.Track(Event.CollectionSwipe, 1);
                }
            }
            else
            {
                _currentCollection = data.ToString();
                Debug.LogError("Collection not found: " + data);
            }
        }
        else if (eventId == Event.CollectionDialogChangeToStore)
        {
            foreach (var item in listItems)
            {
                item.Refresh();
            }
        }
        else if (eventId == Event.CollectionDialogAutoFill)
        {
            AutoFill();
        }
        else if (eventId == Event.StoreDialog_Opened)
        {
            // Only a store opening with data "Store", while a Crafted collection is active,
            // triggers an autofill.
            if (data.ToString() == "Store" && activeCollection != null)
            {
                var detail = _collectionManager.Database.GetCollectionWithId(activeCollection.CollectionId);
                // Opening the store from a Crafted (permanent) collection triggers an autofill.
                if (detail.Type == CollectionGroupType.Crafted)
                {
                    AutoFill();
                }
            }
        }
    }

    //--------------------------------------------------
    // Public Methods for Rule Engine
    //--------------------------------------------------
    public static void SetStoryRunning(bool isRunning)
    {
        hasStoryRunning = isRunning;
    }

    public static bool HasStoryRunning
    {
        get
        {
            return hasStoryRunning;
        }
    }

    //--------------------------------------------------
    // Testing
    //--------------------------------------------------

    [ContextMenu("Send Event")]
    public void SendEvent(int eventId, string data)
    {
        // Testing helper that routes through the same handler as real game events.
        HandleEvent(eventId, data);
    }

    [ContextMenu("Set Current Collection")]
    public void SetCurrentCollection(string collectionId)
    {
        // Sends a SetCurrentCollection event for the given id through the same path as a real
        // event.
        SendEvent(Event.SetCurrentCollection, collectionId);
    }
}
