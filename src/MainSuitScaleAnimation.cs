/*
 * Plays a pulse on a suit object and a ripple on this object, with timings read from the game
 * speed config. The suit pulses through several scales. Meanwhile this object grows while its
 * material fades out, and when that ripple ends this object is destroyed and OnAnimationDone is
 * raised.
 */
using DG.Tweening;
using UnityEngine;
using LanvaTia.App.Core.Data;

public class MainSuitScaleAnimation : MonoBehaviour
{
    public delegate void EventOnAnimationDone();

    public event EventOnAnimationDone OnAnimationDone;

    public virtual void StartAnimation(GameObject cardView, GameObject mainSuit, GameData gameData)
    {
        // The scale is reset to 1 so every call starts the pulse from the same size.
        mainSuit.transform.localScale = Vector3.one;

        var s = DOTween.Sequence();
        // The pulse goes 1 → 1.5 → 0.8 → 1.1 → 1, using the scale-up time for the first step and
        // the scale-down time for the rest.
        s.Append(mainSuit.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), GameDataExt.SpeedConfig(gameData).suitScale.scaleUpTime));
        s.Append(mainSuit.transform.DOScale(new Vector3(.8f,  .8f,  .8f),  GameDataExt.SpeedConfig(gameData).suitScale.scaleDownTime));
        s.Append(mainSuit.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), GameDataExt.SpeedConfig(gameData).suitScale.scaleDownTime));
        s.Append(mainSuit.transform.DOScale(new Vector3(1f, 1f, 1f),       GameDataExt.SpeedConfig(gameData).suitScale.scaleDownTime));

        var spriteRenderer = GetComponent<SpriteRenderer>();

        // Ripple effect
        Sequence fadeSeq = DOTween.Sequence();
        // The ripple scales to 1.75 while the material alpha fades to 0, both over
        // rippleEffectTimer.
        fadeSeq.Append(transform.DOScale(new Vector3(1.75f, 1.75f, 1.75f), GameDataExt.SpeedConfig(gameData).suitScale.rippleEffectTimer));
        fadeSeq.Join(spriteRenderer.material.DOFade(0, GameDataExt.SpeedConfig(gameData).suitScale.rippleEffectTimer));

        // Only the ripple's completion ends the animation; the suit pulse runs on independently.
        fadeSeq.OnComplete(EndAnimation);
    }

    private void EndAnimation()
    {
        // Unity defers Destroy to the end of the frame, so the event below still fires on this
        // live object.
        Destroy(gameObject);

        if (OnAnimationDone != null)
            OnAnimationDone();
    }
}
