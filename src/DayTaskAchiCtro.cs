/*
 * Stores per-day task counters and achievement counters in two dictionaries of one static
 * DayTaskAchiData, loaded from DayTaskAchiData.dat by ForChu when a save exists. Every change, and
 * the daily reset, is saved to disk at once.
 */
using BayatGames.SaveGamePro;
using System.Collections.Generic;

/// <summary>
/// Holds the day-task and achievement counters, saved to DayTaskAchiData.dat.
/// </summary>
public class DayTaskAchiCtro : CSingleton<DayTaskAchiCtro>
{
    public static DayTaskAchiData dayTaskAchiData = new DayTaskAchiData();

    public void ForChu()
    {
        DayTaskAchiData forChuData = SaveGame.Load<DayTaskAchiData>("DayTaskAchiData.dat");
        if (forChuData != null)
        {
            dayTaskAchiData = forChuData;
        }
    }

    public static void Save()
    {
        SaveGame.Save<DayTaskAchiData>("DayTaskAchiData.dat", dayTaskAchiData);
    }

    public void AddDayTaskSave(DayTaskAndAchiType type, int num)
    {
        // TryGet returns 0 for a type not seen yet, so the first add stores num itself. For
        // example, 0 + 3 stores 3.
        dayTaskAchiData.dayDic[type] = dayTaskAchiData.dayDic.TryGet(type) + num;
        Save();
    }

    /// <summary>
    /// Sets the achievement counter, or adds to it when isAdd is true.
    /// </summary>
    public void AddAchiSave(AchiType type, int num, bool isAdd)
    {
        // With isAdd false, the value is overwritten. For example, stored 4 and num 6 gives 6,
        // while isAdd true gives 10.
        dayTaskAchiData.achiDic[type] = isAdd ? dayTaskAchiData.achiDic.TryGet(type) + num : num;
        Save();
    }

    public void RefreshDayTaskProgress()
    {
        // Only the daily counters are cleared; achievement counts carry over to the next day.
        dayTaskAchiData.dayDic.Clear();
        Save();
    }
}

public class DayTaskAchiData
{
    public Dictionary<DayTaskAndAchiType, int> dayDic = new Dictionary<DayTaskAndAchiType, int>();
    public Dictionary<AchiType, int> achiDic = new Dictionary<AchiType, int>();
}
