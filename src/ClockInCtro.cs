/*
 * Counts today's small-bell uses in one static ClockInData. ForChu replaces it with the object
 * loaded from ClockInData.dat when one exists, and each change saves at once.
 */
using BayatGames.SaveGamePro;

/// <summary>
/// Counts today's small-bell uses, saved to ClockInData.dat.
/// </summary>
public class ClockInCtro : CSingleton<ClockInCtro>
{
    public static ClockInData clockInData = new ClockInData();

    public void ForChu()
    {
        ClockInData forChuData = SaveGame.Load<ClockInData>("ClockInData.dat");
        if (forChuData != null)
        {
            clockInData = forChuData;
        }
    }

    public static void Save()
    {
        SaveGame.Save<ClockInData>("ClockInData.dat", clockInData);
    }

    public void MainSmallBellClick()
    {
        // One click adds one, and the count is written to disk straight away.
        clockInData.bellTimes++;
        Save();
    }

    /// <summary>
    /// 新的一天
    /// </summary>
    public void RefreshData()
    {
        // A new day puts the count back to 0 and saves, so earlier clicks no longer count.
        clockInData.bellTimes = 0;
        Save();
    }
}

public class ClockInData
{
    public int bellTimes;
}
