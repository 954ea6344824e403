using System;

/// <summary>
/// All game time reads go through here; it returns local DateTime.Now.
/// </summary>
public static class GameClock
{
    public static DateTime GetGameTime => DateTime.Now;
}
