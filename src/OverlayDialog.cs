using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Base of the overlay dialogs: a panel with a message, placed at a screen anchor, that fades in,
/// stays, fades out and hides itself. A new Show replaces the one on screen.
/// </summary>
public abstract class OverlayDialog : MonoBehaviour
{
    [SerializeField] protected CanvasGroup _canvasGroup;
    [SerializeField] protected RectTransform _panel;
    [SerializeField] protected TextMeshProUGUI _message;

    private Sequence _sequence;

    protected OverlayDialogConfig Config
    {
        get { return OverlayDialogManager.Instance.Config; }
    }

    protected void Present(string message, UIAnchor anchor, TextAlignment alignment, float displayTime, float animationTime)
    {
        _message.text = message;
        _message.alignment = alignment == TextAlignment.Left ? TextAlignmentOptions.Left
            : alignment == TextAlignment.Right ? TextAlignmentOptions.Right : TextAlignmentOptions.Center;

        int index = (int)anchor;
        Vector2 point = new Vector2((index % 3) * 0.5f, 1f - (index / 3) * 0.5f);
        _panel.anchorMin = point;
        _panel.anchorMax = point;
        _panel.pivot = point;
        _panel.anchoredPosition = Vector2.zero;

        if (_sequence != null)
        {
            _sequence.Kill();
        }
        gameObject.SetActive(true);
        _canvasGroup.alpha = 0f;
        _sequence = DOTween.Sequence()
            .Append(_canvasGroup.DOFade(1f, animationTime))
            .AppendInterval(displayTime)
            .Append(_canvasGroup.DOFade(0f, animationTime))
            .OnComplete(() =>
            {
                _sequence = null;
                gameObject.SetActive(false);
            });
    }
}
