/*
 * Static helpers: money text, second-based timestamps counted from startTime, calendar-day
 * comparison, equipment-slot lookup by id, and a dictionary read that returns a default for
 * missing keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Helper
{
    static readonly DateTime startTime = new DateTime(1970, 1, 1);

    /// <summary>
    /// 金额显示：9999、1.23万、4.56亿
    /// </summary>
    public static string ConvertMoney(this float num)
    {
        // Large amounts are divided and rounded to at most two decimals. For example, 123456 gives
        // 12.3456, shown as 12.35万.
        if (num >= 100000000) return (num / 100000000).ToString("0.##") + "亿";
        if (num >= 10000) return (num / 10000).ToString("0.##") + "万";
        // Below 10000 the value is cast to int, which drops the fraction: 9999.7 shows as 9999.
        return ((int)num).ToString();
    }

    public static long GetNowTimestamp()
    {
        return GetTimestampByTimeDate(GameClock.GetGameTime);
    }

    public static long GetTimestampByTimeDate(DateTime time)
    {
        // The cast cuts off partial seconds, and no time-zone conversion happens, so a local time
        // goes in as it is.
        return (long)(time - startTime).TotalSeconds;
    }

    public static DateTime GetDateTimeByTimestamp(long timestamp)
    {
        return startTime.AddSeconds(timestamp);
    }

    public static bool IsOneDayApart(DateTime a, DateTime b)
    {
        // Compares calendar dates, not a 24-hour gap: 23:59 and 00:01 of the next day already
        // count as a new day.
        return a.Date != b.Date;
    }

    public static EquipBaseData GetDataByList(EquipType type, int id)
    {
        // Returns null when no slot of that type has the id. The dictionary indexer throws if the
        // type has no list at all.
        return MainPlayManager.playData.equipBuyDic[type].Find(d => d.equipId == id);
    }

    public static RectTransform GetRectTransform(this Transform t)
    {
        return t.GetComponent<RectTransform>();
    }

    public static V TryGet<K, V>(this Dictionary<K, V> dic, K key)
    {
        // A missing key yields default(V), such as 0 for int counters, so callers can add to it
        // without checking first.
        dic.TryGetValue(key, out V value);
        return value;
    }
}
