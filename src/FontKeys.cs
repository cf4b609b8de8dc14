/// <summary>
/// Font identifiers; Card_Font is the only one, at zero.
/// </summary>
public enum FontKeys
{
	Card_Font = 0
}
