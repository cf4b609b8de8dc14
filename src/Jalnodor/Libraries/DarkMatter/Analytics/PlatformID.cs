/*
 * Analytics enums: event flag bits, platform identifiers and the kinds of analytic event.
 */
namespace Jalnodor.Libraries.DarkMatter.Analytics
{
    /// <summary>
    /// Each nonzero value is a distinct bit, so flags combine with bitwise OR.
    /// </summary>
    public enum EventFlags
    {
        NORMAL = 0,
        CRITICAL = (1 << 0),
        REPLACEABLE = (1 << 1),
        DISPOSABLE = (1 << 2)
    }

    public enum PlatformID
    {
        IOS = 0,
        GOOGLE_PLAY = 1,
        AMAZON = 2,
        FACEBOOK = 3,
        UNITY_EDITOR = 99,
        IOS_SIMULATOR = 100,
        ANDROID_EMULATOR = 101,
    }

    public enum AnalyticEventType
    {
        ANALYTIC,
        BREAK_MARKER,
        FREEZE_MARKER
    }
}
