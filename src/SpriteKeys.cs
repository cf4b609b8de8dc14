/// <summary>
/// Sprite identifiers for the card back, front and highlight, the holders, and the four suits.
/// </summary>
public enum SpriteKeys {
	Card_Back = 0,
	Card_Front,
	Card_Highlight,
    Card_Holder,
	Card_Holder_highlight,
    Club,
    Diamond,
    Heart,
    Spade
}
