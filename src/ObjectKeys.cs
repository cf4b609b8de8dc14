/// <summary>
/// Object identifiers; Card_Renderer is the only entry, at zero.
/// </summary>
public enum ObjectKeys {
	Card_Renderer = 0,
}
