/*
 * Keeps the daily-reset date, login and video counts and sound switches in one static CenterData.
 * ForChu swaps in the object loaded from CenterData.dat when Load returns one, and SavePlayData
 * writes the same object back.
 */
using BayatGames.SaveGamePro;
using System;

/// <summary>
/// Holds the daily-reset date, login count and sound switches, saved to CenterData.dat.
/// </summary>
public class CenterManager : CSingleton<CenterManager>
{
    public static CenterData centerData = new CenterData();

    public void ForChu()
    {
        CenterData forChuData = SaveGame.Load<CenterData>("CenterData.dat");
        // Without a save, the defaults stay in place: both sound switches on and redRate 1.
        if (forChuData != null)
        {
            centerData = forChuData;
        }
    }

    public static void SavePlayData()
    {
        SaveGame.Save<CenterData>("CenterData.dat", centerData);
    }
}

public class CenterData
{
    public DateTime inGameDate;
    public int vedioNum;
    public int loginTimes;
    /// <summary>
    /// Sound starts on until a loaded save replaces the whole object.
    /// </summary>
    public bool openBg = true;
    public bool openSound = true;
    public float ecpm;
    public float redRate = 1;
}
