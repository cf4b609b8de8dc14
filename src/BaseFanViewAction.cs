/*
 * Shared base for PlayMaker states that handle cards in the hand fan. It exposes the fan's
 * selected card and the pointer that started the drag, and picks the trigger a card should move
 * to. It also offers two static helpers: one tweens a card onto a target object, the other
 * projects a screen touch into world space at a card's depth.
 */
using HutongGames.PlayMaker;
using System.Linq;
using Zenject;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Hearts.Config;
using LanvaTia.App.Core.Data;

public class BaseFanViewAction : FsmStateAction
{
    public FanView fan;
    public PlayerView playerView;
    public FsmBool isPlayingCard;
    [Inject]
    protected GameData gameData;

    public CardConfig CardConfig
    {
        get { return gameData.GetGlobalData<VisualConfig>().card; }
    }

    public CardView CardSelected
    {
        get { return fan.cardSelected; }
        set { fan.cardSelected = value; }
    }

    /// <summary>
    /// While a card is being played this is the play trigger; otherwise it is the first slot
    /// trigger, or null when there are no slots.
    /// </summary>
    public CardTrigger DefaultTrigger()
    {
        if (isPlayingCard.Value)
        {
            return playerView.PlayCardTrigger;
        }
        return playerView.GetSlotCards().FirstOrDefault();
    }

    public PointerEventData DragPoint
    {
        get { return fan.dragPnt; }
    }

    /// <summary>
    /// Reparenting first makes the local-space tweens aim at the target's origin. The rotation is
    /// started from a callback and not waited on, so the sequence runs about 0.25s: a 0.2s move,
    /// then a 0.05s scale.
    /// </summary>
    public static Tween MoveCard(CardView card, GameObject target)
    {
        card.transform.SetParent(target.transform);
        return DOTween.Sequence()
            .AppendCallback(() =>
            {
                card.transform.DOLocalRotate(Vector3.zero, 0.05f);
            })
            .Append(card.transform.DOLocalMove(Vector3.zero, 0.2f))
            .Append(card.transform.DOScale(Vector3.one, 0.05f));
    }

    /// <summary>
    /// Returns zero when any input is missing. The depth is the z distance between camera and
    /// object: a camera at z -10 and a card at z 0 give depth 10, so the point lands on the card's
    /// plane.
    /// </summary>
    public static Vector3 PointOfTouch(GameObject go, PointerEventData data)
    {
        if (go == null || data == null || data.pressEventCamera == null)
            return Vector3.zero;
        Camera cam = data.pressEventCamera;
        var pos = data.position;
        var t = go.transform;
        float dist = Mathf.Abs(t.position.z - cam.transform.position.z);
        var p3 = new Vector3(pos.x, pos.y, dist);
        return cam.ScreenToWorldPoint(p3);
    }
}
