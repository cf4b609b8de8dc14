using UnityEngine;

/// <summary>
/// A note pointing at something on screen, optionally over a black cover.
/// </summary>
public class AnnotationOverlayDialog : OverlayDialog
{
    [SerializeField] private GameObject _blackCover;

    public void Show(string message, UIAnchor anchor, TextAlignment alignment, bool hasBlackCover)
    {
        _blackCover.SetActive(hasBlackCover);
        Present(message, anchor, alignment, Config.annotation.displayTime, Config.annotation.animationTime);
    }
}
