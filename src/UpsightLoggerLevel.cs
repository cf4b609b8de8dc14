/// <summary>
/// Logger levels, ordered Error 0, Warn, Info, Debug and Verbose 4.
/// </summary>
public enum UpsightLoggerLevel
{
    Error = 0,
    Warn,
    Info,
    Debug,
    Verbose
}
