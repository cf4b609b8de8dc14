/*
 * Displays one playing card and passes its input to whoever sets its callbacks: pointer events
 * from a Unity EventTrigger and 2D trigger collisions are forwarded to the delegates in listener,
 * with this view as sender. Start reads the card visual config from the injected GameData, records
 * each child's sorting order by object name and registers the pointer entries, and OnDestroy
 * removes them again. SetOrder lifts all child sprites and text to one sorting order, and
 * RestoreOrder puts the recorded values back. SetCard binds a Card to the renderer, and two
 * methods spawn suit animations parented to the card.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Zenject;
using TMPro;
using Invert.Data;
using UnityEngine.EventSystems;
using LanvaTia.App.Core.Data;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App;
using LanvaTia;
using Hearts;
using Hearts.Config;

public partial class CardView : MonoBehaviour
{
    /// <summary>
    /// Signature for pointer callbacks; the view passes itself so one handler can serve many cards.
    /// </summary>
    public delegate void CardTouchEvent(CardView cardView, PointerEventData data);

    /// <summary>
    /// Signature for collider callbacks; it passes the other collider's GameObject.
    /// </summary>
    public delegate void CardColliderEvent(CardView cardView, GameObject go);

    /// <summary>
    /// Start replaces this with the card entry of the VisualConfig from GameData, so an Inspector
    /// value only holds until Start.
    /// </summary>
    [SerializeField] private Hearts.Config.CardConfig _config;
    [SerializeField] private bool                     _isEnable;

    private   Card    _card;
    /// <summary>
    /// The setter stores the value and pushes it to the renderer at once.
    /// </summary>
    public    bool    IsEnable { get { return _isEnable; } set { _isEnable = value;SetEnable(_isEnable); } }
    public    bool    IsPlayable { get; set; }
    public    Card    Card { get { return _card; } }
    public    CardRendererListener cardRenderer;
    public    PlayMakerFSM         fsm;
    public    BrokenHeartAnimation prefabHeartBrokenAnim;
    public    MainSuitScaleAnimation       prefabQueenAnim;
    public    Transform            anchor;
    [Inject]  GameData             _gameData;
    [Inject]  GameEventManager     _gameEvent;

    public EventTrigger       trigger;
    /// <summary>
    /// Sorting orders recorded by BackupOrder, keyed by child object name, so children that share a
    /// name share one entry.
    /// </summary>
    Dictionary<string, int> backupOrder = new Dictionary<string, int>();
    public  Listener                listener = new Listener();
    /// <summary>
    /// Every entry this view added to trigger, kept so RemoveEvent can detach exactly these and
    /// leave other entries on the trigger.
    /// </summary>
    private List<EventTrigger.Entry> _entries = new List<EventTrigger.Entry>();

    /// <summary>
    /// _gameData must be injected before this runs. Backing up here records the prefab's authored
    /// orders before any SetOrder call changes them.
    /// </summary>
    public void Start(){      
        _config = _gameData.GetGlobalData<VisualConfig>().card;
        BackupOrder();
        RegisterEvent();
    }
         
    void OnDestroy(){
        RemoveEvent();
    }
      
    public void SetOrder(int order)
    {
        // The true argument includes inactive children, so hidden parts already have the same
        // order when they are shown later.
        TextMeshPro[] tmps = GetComponentsInChildren<TextMeshPro>(true);
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);
        
        foreach (SpriteRenderer sr in renderers)
        {
            sr.sortingOrder = order;
        }
        
        foreach (TextMeshPro tmp in tmps)
        {
            tmp.sortingOrder = order;
        }
    }
    
    /// <summary>
    /// Children whose names were never backed up keep their current order. Example: if BackupOrder
    /// saw a sprite named Back at order 2, SetOrder(50) followed by RestoreOrder puts it back at 2.
    /// </summary>
    public void RestoreOrder()
    {
        TextMeshPro[] tmps = GetComponentsInChildren<TextMeshPro>(true);
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

        foreach (TextMeshPro tmp in tmps)
        {
            int order = 0;
            if (backupOrder.TryGetValue(tmp.name, out order))
            {
                tmp.sortingOrder = order;
            }
        }
        
        foreach (SpriteRenderer sr in renderers)
        {
            int order = 0;
            if (backupOrder.TryGetValue(sr.name, out order))
            {
                sr.sortingOrder = order;
            }
        }
    }

    public void BackupOrder()
    {
        TextMeshPro[] tmps = GetComponentsInChildren<TextMeshPro>(true);
        SpriteRenderer[] renderers = GetComponentsInChildren<SpriteRenderer>(true);

        foreach (SpriteRenderer sr in renderers)
        {
            // Only the first value for a name is kept, and a later backup never overwrites it.
            // Sprites are recorded first, so a text sharing a sprite's name gets the sprite's
            // order on restore.
            if (!backupOrder.ContainsKey(sr.name)) 
                backupOrder.Add(sr.name, sr.sortingOrder);
        }

        foreach (TextMeshPro tmp in tmps)
        {
            if (!backupOrder.ContainsKey(tmp.name))
                backupOrder.Add(tmp.name, tmp.sortingOrder);
        }
    }

    void BackupOrder( List<SpriteRenderer> renders )
    {
    }

    /// <summary>
    /// Same lookup as RestoreOrder, limited to the given renderers.
    /// </summary>
    void RestoreOrder( List<SpriteRenderer> renders )
    {
        foreach (var sr in renders)
        {
            int order = 0;
            if (backupOrder.TryGetValue(sr.name, out order))
            {
                sr.sortingOrder = order;
            }
        }
    }

    void SetOrder( int order, List<SpriteRenderer> renders )
    {
        foreach (var sr in renders)
        {
            sr.sortingOrder = order;
        }
    }

    /// <summary>
    /// onDone is subscribed before the animation starts so the done event is not missed. SetParent
    /// with false keeps the prefab's local placement under the card, and the animation receives the
    /// card and its main suit object.
    /// </summary>
    public void Broken( GameData gameData, MainSuitScaleAnimation.EventOnAnimationDone onDone ){
        _gameEvent.Track(67110956, null);
        var brokenAnim = Instantiate(prefabHeartBrokenAnim);
        brokenAnim.transform.SetParent(transform,false);
        brokenAnim.OnAnimationDone += onDone;
        var mainSuit = cardRenderer.Renderer.mainSuit;
        brokenAnim.StartAnimation(gameObject, mainSuit.gameObject, gameData);
    }

    /// <summary>
    /// Same steps as Broken, using the queen animation prefab.
    /// </summary>
    public void MainSuitScale( GameData gameData, MainSuitScaleAnimation.EventOnAnimationDone onDone ){
        _gameEvent.Track(-833125441, null);
        var queenAnim = Instantiate(prefabQueenAnim);
        queenAnim.transform.SetParent(transform, false);
        queenAnim.OnAnimationDone += onDone;
        var mainSuit = cardRenderer.Renderer.mainSuit;
        queenAnim.StartAnimation(gameObject, mainSuit.gameObject, gameData);
    }

    /// <summary>
    /// Renames the GameObject after the card's UniqueID, stores the card, lets the renderer draw it
    /// and enables the renderer.
    /// </summary>
    public void SetCard(Card card)
    {
        gameObject.name = string.Format("CardView_{0}", card.UniqueID);
        this._card      = card;
        cardRenderer.Setup(card);
        SetEnable(true);
    }

    public void SetHightLight(bool enable){
        cardRenderer.SetHightLight(enable);
    }

    void SetEnable(bool enable){
        cardRenderer.SetEnable(enable);
    }

    public void OnClick(){
    }

    /// <summary>
    /// These callbacks need a 2D trigger collider on this object; the other object's GameObject is
    /// passed on to listener.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other){
        ColliderEventExec(listener.OnTriggerEnter, other.gameObject);
    }

    public void OnTriggerExit2D(Collider2D other){
        ColliderEventExec(listener.OnTriggerExit, other.gameObject);
    }

    public void OnTriggerStay2D(Collider2D other){
        ColliderEventExec(listener.OnTriggerStay, other.gameObject);
    }

    #region TouchEvent

    /// <summary>
    /// Each lambda reads its Listener field when the event fires, so handlers assigned or cleared
    /// after registration still take effect.
    /// </summary>
    public void RegisterEvent(){
        AddEntry(EventTriggerType.PointerClick,evt => TouchEventExec(listener.OnTap, evt));
        AddEntry(EventTriggerType.BeginDrag,   evt => TouchEventExec(listener.OnBeginDrag, evt));
        AddEntry(EventTriggerType.Drag,        evt => TouchEventExec(listener.OnDrag, evt));
        AddEntry(EventTriggerType.EndDrag,     evt => TouchEventExec(listener.OnEndDrag, evt));
        AddEntry(EventTriggerType.PointerExit, evt => TouchEventExec(listener.OnPointExit, evt));
        AddEntry(EventTriggerType.PointerEnter,evt => TouchEventExec(listener.OnPointEnter, evt));
        // Entries are appended, so entries already on the same EventTrigger are kept.
        trigger.triggers.AddRange(_entries);
    }

    /// <summary>
    /// Removes only this view's entries; _entries itself is not cleared.
    /// </summary>
    public void RemoveEvent()
    {
        foreach (var entry in _entries)
        {
            trigger.triggers.Remove(entry);
        }
    }

    void AddEntry( EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> onEvent ){
        var entry = new EventTrigger.Entry
        {
            eventID = type
        };
        entry.callback.AddListener(onEvent);
        _entries.Add(entry);
    }

    /// <summary>
    /// The cast holds because the registered pointer and drag event types deliver PointerEventData;
    /// an unset delegate is skipped by the null check.
    /// </summary>
    private void TouchEventExec( CardTouchEvent cardEvent , BaseEventData baseEventData ){
        cardEvent?.Invoke(this, (PointerEventData)baseEventData);
    }

    private void ColliderEventExec( CardColliderEvent cardEvent, GameObject collider ){
        cardEvent?.Invoke(this, collider);
    }

    /// <summary>
    /// Callback slots for the card's input, and any of them can stay null. Reset clears all nine.
    /// </summary>
    public class Listener{
        public CardTouchEvent    OnTap;
        public CardTouchEvent    OnBeginDrag;
        public CardTouchEvent    OnDrag;
        public CardTouchEvent    OnEndDrag;
        public CardTouchEvent    OnPointExit;
        public CardTouchEvent    OnPointEnter;
        public CardColliderEvent OnTriggerEnter;
        public CardColliderEvent OnTriggerStay;
        public CardColliderEvent OnTriggerExit;

        public void Reset(){
            OnTap = null;
            OnBeginDrag = null;
            OnDrag = null;
            OnEndDrag = null;
            OnPointExit = null;
            OnPointEnter = null;
            OnTriggerEnter = null;
            OnTriggerStay = null;
            OnTriggerExit = null;
        }
    }

    #endregion

    /// <summary>
    /// Tweens the card back to its parent's origin over 0.1 seconds with DOTween.
    /// </summary>
    public void Deselected(){
        transform.DOLocalMove(Vector3.zero, 0.1f);
    }

    /// <summary>
    /// Editor menu helper that binds a test card to this view.
    /// </summary>
    [ContextMenu("TestSetup")]
    public void TestSetUp(){
        SetCard(new Card(1, new Suit(name = "diamonds"), string.Empty));
    }

    /// <summary>
    /// Editor menu helper that flips IsEnable through its setter, so the renderer updates too.
    /// </summary>
    [ContextMenu("ToggleEnable")]
    public void ToggleEnable(){
        IsEnable = !IsEnable;
    }
}
