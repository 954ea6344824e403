/*
 * Date helpers: elapsed time is measured from GameClock's game time, and IsSameDay ignores the
 * time of day.
 */
using System;

public static class TimeExtension
{
    /// <summary>
    /// 从 t 到现在经过的时间
    /// </summary>
    public static TimeSpan ForTimeToNextDay(DateTime t)
    {
        return GameClock.GetGameTime - t;
    }

    public static bool IsSameDay(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }
}
