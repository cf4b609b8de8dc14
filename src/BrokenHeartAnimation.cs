/*
 * Variant of the suit scale pulse that first replaces every child sprite of the main suit with the
 * broken-heart sprite. It then runs the inherited scale and ripple sequence.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class BrokenHeartAnimation : MainSuitScaleAnimation
{
    [SerializeField] private Sprite    _heartBrokenSprite;
    private                  SpriteRenderer _mainSuitRenderer;

    public override void StartAnimation(GameObject cardView, GameObject mainSuit,
            LanvaTia.App.Core.Data.GameData gameData)
    {
        var spriteRenderers = mainSuit.GetComponentsInChildren<SpriteRenderer>();

        // The sprites are swapped before the base animation starts, so the whole pulse shows the
        // broken sprite.
        foreach (var sprRender in spriteRenderers)
        {
            sprRender.sprite = _heartBrokenSprite;
        }

        base.StartAnimation(cardView, mainSuit, gameData);
    }
}
