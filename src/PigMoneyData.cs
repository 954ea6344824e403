/*
 * A lazily created singleton that keeps yesterday's and today's coin totals in PlayerPrefs, so
 * they survive restarts. DayUpdate moves today's total into yesterday's.
 */
using UnityEngine;

public class PigMoneyData
{
    static PigMoneyData _instance;
    public static PigMoneyData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PigMoneyData();
            }
            return _instance;
        }
    }
    float dayMax => CSingleton<StaticData>.Instance.GetGlobal("PIG_DAY_MAX")[0];
    /// <summary>
    /// 天数修改
    /// </summary>
    public void DayUpdate()
    {
        // This overwrites rather than adds, so a second call on the same day leaves yesterday at
        // 0.
        LastDayPigMoney = TodayDayPigMoney;
        TodayDayPigMoney = 0;
    }
    /// <summary>
    /// 昨天小猪币
    /// </summary>
    public float LastDayPigMoney
    {
        get
        {
            return PlayerPrefs.GetFloat("LastDayPigMoney", 0);
        }
        set
        {
            PlayerPrefs.SetFloat("LastDayPigMoney", value);
        }
    }
    /// <summary>
    /// 今日小猪币
    /// </summary>
    public float TodayDayPigMoney
    {
        get
        {
            return PlayerPrefs.GetFloat("TodayDayPigMoney", 0);
        }
        set
        {
            // The cap is the first PIG_DAY_MAX entry; with a cap of 5, assigning 7 stores 5.
            if (value > dayMax)
                value = dayMax;
            PlayerPrefs.SetFloat("TodayDayPigMoney", value);
        }
    }
}
