/// <summary>
/// A FlashGraphic set on a button, flashing to draw the player to it.
/// </summary>
public class FlashButton : FlashGraphic
{
}
