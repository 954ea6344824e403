/*
 * Keeps sign-in and online-time reward state in the static signInData, which is persisted to
 * SignInData.dat. ForChu loads it, then RefreshData resets the day's online progress when a new
 * day has started. The remaining methods report whether sign-in or an online tier reward is
 * claimable, which drives the main screen's red point.
 */
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using System;
using UnityEngine;

public class SignInCtro : CSingleton<SignInCtro>
{
    public static SignInData signInData = new SignInData();

    public void ForChu()
    {
        SignInData forChuData = SaveGame.Load<SignInData>("SignInData.dat");
        if (forChuData != null)
        {
            signInData = forChuData;
        }
        RefreshData();
    }

    public static void Save()
    {
        SaveGame.Save<SignInData>("SignInData.dat", signInData);
    }

    public bool MainRefreshRedPoint()
    {
        if (IsNewDay() || OnlineRed())
        {
            return true;
        }
        return false;
    }

    public bool OnlineRed()
    {
        // Grade 4 means all four online tiers are claimed.
        if (signInData.getOnlineGrade == 4)
        {
            return false;
        }
        var config = CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>();
        var dur = config[signInData.getOnlineGrade].duration;
        // The next tier becomes claimable once accumulated online time reaches its duration; each
        // true result also logs an event tagged with that tier's minutes.
        if (dur <= signInData.onlineTimes)
        {
            Util.Singleton<AdControl>.Instance.UMDaySave("online_arrive", getTime());
            return true;
        }
        return false;
    }

    public string getTime()
    {
        // Labels the tier about to be claimed, mapping grades 0 to 3 to 1, 3, 5 and 10.
        switch (signInData.getOnlineGrade)
        {
            case 0:
                return "1";
            case 1:
                return "3";
            case 2:
                return "5";
            case 3:
                return "10";
        }
        return "1";
    }

    public bool IsNewDay()
    {
        DateTime curTime = GameClock.GetGameTime;
        // A zero timestamp, as when the player has never signed in, counts as a new day.
        if (signInData.lastSignInTimestamp == 0)//清空数据
        {
            return true;
        }
        else
        {
            DateTime signInTime = Helper.GetDateTimeByTimestamp(signInData.lastSignInTimestamp);
            return Helper.IsOneDayApart(curTime, signInTime);
        }
    }

    public void RefreshData()
    {
        var time = GameClock.GetGameTime;
        var saveTime = Helper.GetDateTimeByTimestamp(signInData.onlineTimestamp);
        if (Helper.IsOneDayApart(time, saveTime))
        {
            signInData.onlineTimestamp = Helper.GetNowTimestamp();
            signInData.onlineTimes = 0;
            signInData.getOnlineGrade = 0;
            Save();
        }
    }
}

public class SignInData
{
    public int signInDayTimes;
    /// <summary>
    /// 上次签到时间戳
    /// </summary>
    public long lastSignInTimestamp;
    public long onlineTimestamp;
    public int onlineTimes;
    public int getOnlineGrade;
}
