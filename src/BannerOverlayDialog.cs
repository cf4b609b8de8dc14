/// <summary>
/// A banner message across the screen.
/// </summary>
public class BannerOverlayDialog : OverlayDialog
{
    public void Show(string message, UIAnchor anchor, TextAlignment alignment)
    {
        Present(message, anchor, alignment, Config.banner.displayTime, Config.banner.animationTime);
    }
}
