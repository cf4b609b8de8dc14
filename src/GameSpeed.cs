/// <summary>
/// Game speed levels, ordered Slow 0, Normal 1 and Fast 2.
/// </summary>
public enum GameSpeed
{
    Slow = 0,
    Normal = 1,
    Fast = 2
}
