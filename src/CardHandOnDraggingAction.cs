/*
 * PlayMaker state that moves a card from the fan while it is dragged by a specific touch. On entry
 * it takes over the card's listener, lifts the card's sort order and hides it in the fan. It also
 * starts anchor and straighten tweens that keep calling UpdateDrag. Tagged trigger colliders feed
 * a target list, and the latest one becomes the highlighted drop target. Crossing the vertical
 * threshold shifts the hand and can fall back to the default trigger. On release the card is
 * played or chosen onto the target, or it animates back into the fan.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using HutongGames.PlayMaker;
using UnityEngine;
using UnityEngine.EventSystems;
using LanvaTia.App.Core.Event;
using Zenject;

public class CardHandOnDraggingAction : BaseFanViewAction
{
    /// <summary>
    /// These events are fired after the drop: eventHandOff after a card is played, and
    /// eventHandFree otherwise.
    /// </summary>
    public FsmEvent eventHandFree;
    public FsmEvent eventHandOff;
    /// <summary>
    /// Only colliders whose tag matches this exactly, compared ordinally, count as drop targets.
    /// </summary>
    public string    ColliderTag = string.Empty;

    /// <summary>
    /// Candidate targets in order of entry; the last one is preferred.
    /// </summary>
    private readonly List<GameObject> _targets       = new List<GameObject>();
    private readonly List<GameObject> _stayColliders = new List<GameObject>();

    private GameObject _target;
    /// <summary>
    /// The pointer id that began the drag, used to find the same touch in later frames.
    /// </summary>
    private int _touchId;

    private bool _isPassThresHold;

    /// <summary>
    /// Each list holds the running tween for one effect. It is cleared through the Clear(bool)
    /// extension before a new tween is added and when the drag ends.
    /// </summary>
    private readonly List<Tweener> _shiftHandTweeners = new List<Tweener>();
    private readonly List<Tweener> _anchorTweeners    = new List<Tweener>();
    private readonly List<Tweener> _straightTweeners  = new List<Tweener>();

    private Vector3 _startPoint;
    /// <summary>
    /// The offset from the touch point to the card position, so the card keeps its grip point
    /// instead of jumping to the finger.
    /// </summary>
    private Vector3 _offsetDrag;
    /// <summary>
    /// Animated from zero toward the configured anchor point by AnchorTween, and added to the card
    /// position in UpdateDrag.
    /// </summary>
    private Vector3 _offsetAnchor;

    [Inject] private GameEventManager _gameEvent;

    public override void OnEnter()
    {
        base.OnEnter();
        
        _gameEvent.Track(GameEventName.card_drag);

        // The start point and offset are read from the card's position before any tween moves it.
        _startPoint = PointOfTouch(CardSelected.gameObject, DragPoint);
        _offsetDrag = CardSelected.gameObject.transform.position - _startPoint;
        _touchId    = DragPoint.pointerId;

        CardSelected.listener.Reset();
        CardSelected.listener.OnEndDrag            = OnEndDrag;
        CardSelected.listener.OnDrag               = OnDrag;
        CardSelected.listener.OnTriggerEnter       = DraggingTriggerEnter;
        // Stay events reuse the enter handler; PushTarget ignores duplicates, so repeated stays do
        // not grow the list.
        CardSelected.listener.OnTriggerStay        = DraggingTriggerEnter;
        CardSelected.listener.OnTriggerExit        = DraggingTriggerExit;
        CardSelected.SetOrder(50);

        fan.HideCard(CardSelected);
        fan.SelectedCard(null);
        _targets.Clear();
        _stayColliders.Clear();
        _target = null;

        AnchorTween();
        DoStraight();

        // The true argument forces the hand shift and target choice to run even if the threshold
        // state has not changed.
        CheckPassThresHold(true);
    }

    public override void OnExit()
    {
        base.OnExit();

        CardSelected.listener.Reset();
        CardSelected.RestoreOrder();

        CardSelected = null;
    }

    /// <summary>
    /// Looks up the touch whose pointer id matches _touchId. It returns that touch's release flag,
    /// or true when no current touch has that id, so a vanished touch counts as released.
    /// </summary>
    private bool IsReleased()
    {
        var input = (HeartInput) EventSystem.current.currentInputModule;
        for (var i = 0; i < Input.touchCount; i++)
        {
            var touch        = Input.GetTouch(i);
            var isCheckPress = false;
            var isRelease    = false;
            var pnt          = input.GetTouchPointer(touch, out isCheckPress, out isRelease);
            if (pnt.pointerId == _touchId)
            {
                return isRelease;
            }
        }
        return true;
    }

    private void OnDrag(CardView card, PointerEventData pnt)
    {
        UpdateDrag();
    }

    private void OnEndDrag(CardView card, PointerEventData pnt)
    {
        // The effect tween lists are cleared and the hand is shifted back before the card is
        // dropped.
        _straightTweeners.Clear(false);
        _shiftHandTweeners.Clear(false);
        _anchorTweeners.Clear(false);
        ShiftHand(false);

        CardSelected.listener.Reset();
        CardSelected.SetHightLight(false);
        if (_target != null)
        {
            // With a target, the card moves there first. Then, depending on the phase, it is
            // either played (with style "drag") or chosen as a pass card.
            MoveCard(CardSelected, _target).OnComplete(delegate
            {
                if (isPlayingCard.Value)
                {
                    playerView.PlayCardChoose(CardSelected, _target, "drag");
                    Fsm.Event(eventHandOff);
                }
                else
                {
                    playerView.ChooseCard(CardSelected, _target);
                    Fsm.Event(eventHandFree);
                }
            });
        }
        else
        {
            fan.RestoreCard(CardSelected);
            fan.SelectedCard(null);
            // Without a target, the card returns to its fan slot: move for 0.2s, rotate for 0.05s,
            // scale for 0.05s. After that its order is restored and the hand is freed.
            DOTween.Sequence().Append(CardSelected.transform.DOLocalMove(Vector3.zero, 0.2f)).Append(CardSelected.transform.DOLocalRotate(Vector3.zero, 0.05f)).Append(CardSelected.transform.DOScale(Vector3.one, 0.05f))
                .OnComplete(delegate
                {
                    CardSelected.RestoreOrder();
                    Fsm.Event(eventHandFree);
                });
        }
        
        _gameEvent.Track(GameEventName.drop_card);
    }

    private void UpdateDrag()
    {
        var input = (HeartInput) EventSystem.current.currentInputModule;
        input.PointerData(_touchId, out var pnt);
        // The drag ends when the touch is released, its pointer data is gone, or the pointer is
        // now dragging a different object.
        if (IsReleased() || pnt == null || pnt.pointerDrag != CardSelected.gameObject)
        {
            OnEndDrag(CardSelected, null);
        }
        else
        {
            var pivot = PointOfTouch(CardSelected.gameObject, pnt);
            var card  = CardSelected.transform;
            // The card position is the touch point plus the grip offset plus the animated anchor
            // offset. Local z is then forced to 0 so the card stays on the fan's plane.
            card.position = pivot + _offsetDrag + _offsetAnchor;
            card.localPosition = new Vector3(card.localPosition.x, card.localPosition.y, 0f);
            CheckPassThresHold(false);
        }
    }

    private void DraggingTriggerEnter(CardView cardView, GameObject go)
    {
        if (string.CompareOrdinal(go.tag, ColliderTag) == 0)
        {
            if (!IsStayCollider(go))
            {
                _stayColliders.Add(go);
            }

            PushTarget(go);
        }
    }

    private void DraggingTriggerExit(CardView cardView, GameObject go)
    {
        if (string.CompareOrdinal(go.tag, ColliderTag) == 0)
        {
            // Exiting a collider removes it from both lists; PopTarget then re-decides the target.
            _stayColliders.Remove(go);
            PopTarget(go);
        }
    }

    private void PushTarget(GameObject target)
    {
        if (_targets.Contains(target))
        {
            return;
        }
        
        _targets.Add(target);
        DecideTarget();
    }

    private void PopTarget(GameObject target)
    {
        if (!_targets.Contains(target))
        {
            return;
        }

        _targets.Remove(target);
        DecideTarget();
    }

    private bool IsStayCollider(GameObject go)
    {
        return _stayColliders.Contains(go);
    }

    private void DoPassThreshold(bool isPass)
    {
        DecideTarget();
    }

    private void DecideTarget()
    {
        // The most recently entered target wins; for example, entering A then B picks B, and
        // leaving B falls back to A. With no collider, the default trigger is used only when the
        // feature is enabled and the threshold is passed.
        var target = _targets.LastOrDefault();
        if (CardConfig.dragPassThreshold.enable && target == null && _isPassThresHold)
        {
            target = DefaultTrigger().gameObject;
        }

        SetDraggingTarget(target);
    }

    private void SetDraggingTarget(GameObject target)
    {
        // Nothing happens when the target is unchanged; otherwise the highlight moves from the old
        // trigger to the new one.
        if (_target == target)
        {
            return;
        }

        if (_target != null)
        {
            var trigger = _target.GetComponent<CardTrigger>();
            if (trigger != null)
            {
                trigger.SetEnableHightLight(false);
            }
        }

        if (target != null)
        {
            var trigger = target.GetComponent<CardTrigger>();
            if (trigger != null)
            {
                trigger.SetEnableHightLight(true);
            }
        }

        _target = target;
    }


    private void ShiftHand(bool isOverThresHold)
    {
        if (!CardConfig.shiftHand.enable)
        {
            return;
        }

        _shiftHandTweeners.Clear(false);


        var time = CardConfig.shiftHand.time;
        var tran = fan.transform;
        // The fan's local Y tweens linearly to the configured amount above the threshold, and back
        // to 0 otherwise.
        var y = isOverThresHold ? CardConfig.shiftHand.amount : 0;
        _shiftHandTweeners.Add(tran.DOLocalMoveY(y, time).SetEase(Ease.Linear));
    }

    private void AnchorTween()
    {
        if (!CardConfig.anchor.enable)
        {
            return;
        }

        _anchorTweeners.Clear(false);
        // The pivot is the card position plus its anchor child's local offset. For example, a
        // start of (1,0), pivot (0,-1) and point (0,0.5) give dest (1,1.5).
        var pivot = CardSelected.transform.position + CardSelected.anchor.localPosition;
        var src = Vector3.zero;
        var dest = _startPoint - pivot + (Vector3) CardConfig.anchor.point;
        var time = CardConfig.anchor.time;
        // The tween lerps 0 to 1 over the configured time. Each update reruns UpdateDrag, so the
        // card slides toward the anchor even when the pointer is still.
        _anchorTweeners.Add(DOTween.To(() => 0f, lerp =>
        {
            _offsetAnchor = Vector3.Lerp(src, dest, lerp);
        }, 1f, time).SetEase(Ease.Linear).OnUpdate(UpdateDrag));
    }

    private void DoStraight()
    {
        if (!CardConfig.drag.isStraight)
        {
            return;
        }

        _straightTweeners.Clear(false);
        // The card rotates back to zero over 0.1s, repositioning via UpdateDrag on each step.
        _straightTweeners.Add(CardSelected.transform.DORotate(Vector3.zero, 0.1f).OnUpdate(UpdateDrag));
    }


    private void CheckPassThresHold(bool isAnyCase)
    {
        var isPass = IsOverThresHold();
        // The XOR makes this act only when the pass state flips, unless isAnyCase forces it.
        if ((_isPassThresHold ^ isPass) || isAnyCase)
        {
            _isPassThresHold = isPass;
            ShiftHand(isPass);
            DecideTarget();
        }
    }

    private bool IsOverThresHold()
    {
        // The threshold is compared with the world Y of the card's anchor child.
        return CardSelected.anchor.position.y > CardConfig.drag.threshold;
    }
}
