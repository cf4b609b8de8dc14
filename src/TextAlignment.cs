/// <summary>
/// Text alignment options: Center is zero, then Left and Right.
/// </summary>
public enum TextAlignment
{
    Center = 0,
    Left,
    Right
}
