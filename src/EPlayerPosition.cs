/// <summary>
/// Four seat positions at the table: Top, Left, Bottom and Right.
/// </summary>
public enum EPlayerPosition
{
    Top,
    Left,
    Bottom,
    Right,
}
