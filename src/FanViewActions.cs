/*
 * Two PlayMaker states handle a card held from the fan. CardHandOnAction inspects the held touch
 * every update and sorts the gesture into four cases: an upward drag inside a cone fires
 * eventDrag, a fast upward swipe sends the card straight to its trigger, sideways motion moves the
 * selection to a neighbouring card, and a release fires eventHandFree. CardChosenHandOnAction
 * makes the card follow the finger and tracks, through the listener's trigger callbacks, whether
 * the card is over its own trigger. On drag end it either returns the card to the fan or settles
 * it on the trigger. Each state resets the card listener before assigning its own callbacks.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;
using Hearts.Config;
using Zenject;
using HutongGames.PlayMaker;

// Dragging Cards action
public class CardChosenHandOnAction : BaseFanViewAction
{
    /// <summary>
    /// Fired only after the dropped card's tween has finished, whether the card returned to the fan
    /// or settled on the trigger.
    /// </summary>
    public FsmEvent eventHandFree;

    private Vector3 _startPoint;
    /// <summary>
    /// Card position minus touch point, so the card keeps its grip offset instead of jumping to the
    /// finger.
    /// </summary>
    private Vector3 _offset;
    private CardTrigger _targetTrigger;
    /// <summary>
    /// Changed only by the trigger enter, stay and exit callbacks; if the card never touches the
    /// trigger collider, the drop takes the on-target branch.
    /// </summary>
    private bool _isOutOfTarget;

    public override void OnEnter()
    {
        base.OnEnter();

        // Measured before the card moves, so the offset reflects where on the card the finger
        // pressed.
        _startPoint = PointOfTouch(CardSelected.gameObject, this.DragPoint);
        _offset = CardSelected.transform.position - _startPoint;


        // Passing is denied for the length of the drag and re-checked in the on-target branch of
        // OnEndDrag.
        playerView.DenyPassCard();
        _targetTrigger = playerView.GetCardTrigger(CardSelected);
        // Enables the target trigger's children while dragging; OnExit disables them again.
        _targetTrigger.SetEnableChild(true, true);

        // Order 50 draws the card above the rest of the fan; RestoreOrder in the end tweens puts
        // it back.
        CardSelected.SetOrder(50);
        CardSelected.SetHightLight(true);

        CardSelected.listener.Reset();

        CardSelected.listener.OnEndDrag = OnEndDrag;
        CardSelected.listener.OnDrag = OnDrag;

        CardSelected.listener.OnTriggerEnter = this.OutOfTargetTriggerEnter;
        // Stay reuses the enter handler, so being over the target is re-asserted every frame the
        // colliders overlap.
        CardSelected.listener.OnTriggerStay = this.OutOfTargetTriggerEnter;
        CardSelected.listener.OnTriggerExit = this.OutOfTargetTriggerExit;
    }

    public override void OnExit()
    {
        base.OnExit();
        fan.cardSelected = null;
        _targetTrigger.SetEnableChild(false, false);
    }

    private void OnEndDrag(CardView card, PointerEventData pnt)
    {
        card.listener.Reset();
        card.SetHightLight(false);

        // Off target, the card leaves the chosen list, goes back to its fan slot and tweens to
        // that slot's origin. On target, it snaps to the trigger's origin in 0.1s.
        if (_isOutOfTarget)
        {
            playerView.RemoveChosenCard(card);
            fan.RestoreCard(card);

            DOTween.Sequence()
            .Append(card.transform.DOLocalMove(Vector3.zero, 0.2f))
                    .Append(card.transform.DOLocalRotate(Vector3.zero, 0.05f))
                .Append(card.transform.DOScale(Vector3.one, 0.05f))
                .AppendCallback(card.RestoreOrder)
                .AppendCallback(() => Fsm.Event(eventHandFree));

        }
        else
        {
            DOTween.Sequence()
                .Append(card.transform.DOLocalMove(Vector3.zero, 0.1f))
                .AppendCallback(card.RestoreOrder)
                .OnComplete(() =>
                {
                    playerView.CheckAllowPassCard();

                    Fsm.Event(eventHandFree);
                });
        }
    }

    private void OnDrag(CardView card, PointerEventData evt)
    {
        var p = PointOfTouch(CardSelected.gameObject, evt);

        var t = CardSelected.transform;
        t.position = p + _offset;
        // Z is forced to zero in local space, so the card stays on its parent's plane while
        // following the finger.
        t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, 0);
    }

    public void OutOfTargetTriggerEnter(CardView cardView, GameObject collider)
    {
        // Matches on the collider's parent, so the trigger's collider must sit on a direct child
        // of the trigger object.
        if (_targetTrigger.gameObject == collider.transform.parent.gameObject)
        {
            _isOutOfTarget = false;
            _targetTrigger.SetEnableHightLight(true);
        }
    }

    public void OutOfTargetTriggerExit(CardView cardView, GameObject collider)
    {
        if (_targetTrigger.gameObject == collider.transform.parent.gameObject)
        {
            _isOutOfTarget = true;
            _targetTrigger.SetEnableHightLight(false);
        }
    }
}



// Pick Up Action View
public class CardHandOnAction : BaseFanViewAction
{
    public FsmEvent eventHandFree;
    public FsmEvent eventHandOff;
    public FsmEvent eventDrag;
    private Vector3 _startPoint;
    private float _startTime;
    private Vector3 _offset;
    private Vector3 _minInSide;
    private Vector3 _touchPointer;
    private Vector3 _anchorOffset;
    private int _touchId;
    /// <summary>
    /// Set to Update on entry and cleared by SwipeCard, so gesture checks stop once the card is
    /// flying to its trigger.
    /// </summary>
    private Action _onUpdate;

    private Vector3 lstScroll;
    /// <summary>
    /// Cards the pointer entered since the last scroll check; only the most recent one is selected.
    /// </summary>
    private List<CardView> _nextScrolls = new List<CardView>();

    public override void OnEnter()
    {
        base.OnEnter();
        _onUpdate = Update;
        RegisterEvent(CardSelected);
    }

    /// <summary>
    /// Runs on entry and again whenever the selection moves to another card. Speed, swipe angle and
    /// drag distance are therefore measured from the current card's start point, time and touch id.
    /// </summary>
    private void RegisterEvent(CardView card)
    {
        card.listener.Reset();
        card.listener.OnEndDrag = OnDragEnd;
        card.listener.OnPointExit = OnPointExit;

        _startPoint = PointOfTouch(card.gameObject, DragPoint);
        _startTime = Time.time;
        _offset = card.transform.position - _startPoint;

        _touchId = DragPoint.pointerId;
        // A max y makes the first in-cone touch sample become the low point.
        _minInSide = new Vector2(0, float.MaxValue);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
        if (_onUpdate != null)
        {
            _onUpdate();
        }
    }

    public void Update()
    {
        // Release is checked before any gesture test, so a lifted finger ends the state even
        // mid-gesture.
        if (IsReleased())
        {
            OnDragEnd(CardSelected);
            return;
        }

        var module = (HeartInput)EventSystem.current.currentInputModule;
        PointerEventData pointer;
        // The final false asks for the existing pointer without creating one; a null result means
        // the touch is gone and nothing is tested.
        module.PointerData(_touchId, out pointer, false);
        if (pointer != null)
        {
            _touchPointer = PointOfTouch(CardSelected.gameObject, pointer);
            // When swipes are enabled and the finger rises fast enough, no drag starts here,
            // leaving the swipe to OnPointExit.
            if (!CardConfig.swipe.enable || !IsEnoughSpeed())
            {
                if (IsInSideCone() && IsDragCondition())
                {
                    Fsm.Event(eventDrag);
                }
            }
        }


    }

    /// <summary>
    /// Keeps the lowest touch reached inside the cone and reports a drag once the finger rises more
    /// than drag.min above it. With a low point at y 1.0 and drag.min 0.5, a drag starts above y
    /// 1.5.
    /// </summary>
    private bool IsDragCondition()
    {
        var p = _touchPointer;
        if (IsInSideCone())
        {
            if (p.y < _minInSide.y)
            {
                _minInSide = p;
            }
        }
        else
        {
            _minInSide.x = 0;
            _minInSide.y = float.MaxValue;
        }

        return (p - _minInSide).y > CardConfig.drag.min;
    }

    bool IsInSideCone()
    {
        // The cone's apex is the card's anchor shifted by conePoint.
        var offsetPoint = CardConfig.drag.conePoint + (Vector2)CardSelected.anchor.position;
        Vector2 point = _touchPointer;
        var vect = point - offsetPoint;
        var angle = Vector2.Angle(vect, Vector2.up);
        var dot = Vector2.Dot(vect, Vector2.up);
        // Inside means within coneAngle of straight up and not below the apex. With coneAngle 30,
        // a vector of (1,2) at about 26.6° is inside, while (2,1) at about 63.4° is not.
        return angle <= CardConfig.drag.coneAngle && dot >= 0;
    }

    bool IsEnoughSpeed()
    {
        var p = _touchPointer;
        var vect = p - _startPoint;
        var timer = Time.time - _startTime;

        // Vertical speed since RegisterEvent: 3 units up in 0.5s gives 6 per second. Downward
        // motion is negative and never passes.
        var speed = vect.y / timer;
        return speed > CardConfig.swipe.speed;
    }

    /// <summary>
    /// Same cone-angle test, applied to the motion from the start point rather than from the cone's
    /// apex.
    /// </summary>
    bool IsSwipeAngle()
    {
        var p = _touchPointer;
        var vect = p - _startPoint;
        var angle = Vector2.Angle(vect, Vector2.up);
        var dot = Vector2.Dot(vect, Vector2.up);
        return angle <= CardConfig.drag.coneAngle && dot >= 0;
    }

    private void OnDragEnd(CardView card, PointerEventData data = null)
    {
        Fsm.Event(eventHandFree);
    }

    private void OnPointExit(CardView card, PointerEventData data)
    {
        card.listener.Reset();
        if (CardConfig.swipe.enable && IsInSideCone() && IsSwipeAngle() && IsEnoughSpeed())
        {
            // With pointerPress cleared, the event system sends no click on this press when the
            // finger lifts.
            data.pointerPress = null;
            SwipeCard(card);
        }
        else if (CardConfig.scroll.enable == true)
        {
            // In scroll mode, other playable cards record pointer entries, and the selected card's
            // drag checks the movement direction.
            var list = fan.CardViews();
            foreach (var it in list)
            {
                if (it.IsPlayable && it != card)
                {
                    it.listener.Reset();
                    it.listener.OnPointEnter = OnPointerEnter;
                }
            }
            lstScroll = PointOfTouch(CardSelected.gameObject, data);
            CardSelected.listener.OnDrag = OnCheckScroll;
            CardSelected.listener.OnEndDrag = OnDragEnd;
        }
        else
        {
            OnDragEnd(CardSelected);
        }
    }

    private void OnPointerEnter(CardView cardView, PointerEventData pnt)
    {
        _nextScrolls.Add(cardView);
    }

    private void OnCheckScroll(CardView view, PointerEventData pnt)
    {
        // Movement
        var touchPnt = PointOfTouch(CardSelected.gameObject, pnt);
        var vect = touchPnt - lstScroll;
        var angle = Vector2.Angle(vect, Vector2.up);

        lstScroll = touchPnt;
        // Accepts sideways motion, with the angle from up between 30° and 150°. Moving right at
        // 90° qualifies, straight up at 0° does not; the pending list is cleared on every sideways
        // step.
        if (Mathf.Abs(angle - 90) < 60)
        {
            var card = _nextScrolls.LastOrDefault();
            if (card != null)
            {

                NextCardSelect(card);
            }
            _nextScrolls.Clear();
        }
    }


    private void NextCardSelect(CardView cardView)
    {
        CardSelected.SetHightLight(false);
        cardView.SetHightLight(true);

        // The old card's listener is reset before the switch; RegisterEvent then rebinds the new
        // card.
        CardSelected.listener.Reset();
        fan.SelectedCard(cardView);
        CardSelected = cardView;
        RegisterEvent(CardSelected);
    }

    /// <summary>
    /// Per-frame updates stop first, then the card is hidden in the fan and the fan's selection is
    /// cleared. The card then tweens to the default trigger, and its completion either plays the
    /// card and fires eventHandOff, or chooses it and fires eventHandFree.
    /// </summary>
    private void SwipeCard(CardView card)
    {
        _onUpdate = null;
        card.SetHightLight(false);
        fan.HideCard(card);
        fan.SelectedCard(null);

        var target = DefaultTrigger().gameObject;
        MoveCard(card, target).OnComplete(() =>
        {
            CardSelected = null;
            if (isPlayingCard.Value)
            {
                playerView.PlayCardChoose(card, target, "double_tap");
                Fsm.Event(eventHandOff);
            }
            else
            {
                playerView.ChooseCard(card, target);
                Fsm.Event(eventHandFree);
            }
        });
    }

    /// <summary>
    /// Looks for the touch with the held id and returns its released flag. When no touch matches,
    /// as with mouse input or a vanished finger, the card counts as released.
    /// </summary>
    private bool IsReleased()
    {
        var module = (HeartInput)EventSystem.current.currentInputModule;
        for (int i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.GetTouch(i);
            bool pressed;
            bool released;
            PointerEventData evt = module.GetTouchPointer(touch, out pressed, out released);
            if (evt.pointerId == _touchId)
            {
                return released;
            }
        }
        return true;
    }
}
