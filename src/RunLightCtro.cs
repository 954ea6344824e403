/*
 * Holds the order and lottery state shared by the order and lottery screens in the static
 * runLight, which is persisted to RunLight.dat. ForChu loads it and Save writes it. InitData and
 * ResetData build the per-vegetable counters for the current order, and AddVeg counts collected
 * vegetables.
 */
using BayatGames.SaveGamePro;
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class RunLightCtro : CSingleton<RunLightCtro>
{
    public static RunLightData runLight = new RunLightData();
    public static MainOrder mainOrder;
    public void ForChu()
    {
        RunLightData forChuData = SaveGame.Load<RunLightData>("RunLight.dat");
        if (forChuData != null)
        {
            runLight = forChuData;
        }
    }
    public static void Save()
    {
        SaveGame.Save<RunLightData>("RunLight.dat", runLight);
    }
    public void InitData()
    {
        // Only fills an empty dictionary, so loaded progress is kept.
        if (runLight.vegDic.Keys.Count == 0)
        {
            var info = CSingleton<StaticData>.Instance.GetInfo<OrderConfig>(runLight.order);
            if (info == null) { var list = CSingleton<StaticData>.Instance.GetInfoList<OrderConfig>(); info = list[list.Count - 1]; }
            for (int i = 0; i < info.VegId.Length; i++)
            {
                if (!runLight.vegDic.ContainsKey(info.VegId[i]))
                {
                    runLight.vegDic.Add(info.VegId[i], 0);
                }
            }
        }
    }
    public void ResetData()
    {
        // Clearing first means the emptiness check below always passes, and counters for the old
        // order's vegetables are dropped.
        runLight.vegDic.Clear();
        if (runLight.vegDic.Keys.Count == 0)
        {
            var info = CSingleton<StaticData>.Instance.GetInfo<OrderConfig>(runLight.order);
            if (info == null) { var list = CSingleton<StaticData>.Instance.GetInfoList<OrderConfig>(); info = list[list.Count - 1]; }
            for (int i = 0; i < info.VegId.Length; i++)
            {
                if (!runLight.vegDic.ContainsKey(info.VegId[i]))
                {
                    runLight.vegDic.Add(info.VegId[i], 0);
                }
            }
        }
    }
    public void AddVeg(string vegId)
    {
        // Ignored until the guide is finished and for vegetables the current order does not need;
        // each counted pick saves immediately.
        if (GuideCtro.guideData.isGuided && runLight.vegDic.ContainsKey(vegId))
        {
            runLight.vegDic[vegId] += 1;
            Save();
        }
    }
}
public class RunLightData
{
    public int order;
    public int runIndex;
    public Dictionary<string, int> vegDic;
    public int dogSee;
    public int tixian;
    public RunLightData()
    {
        // order and runIndex both start at 1, so the draws available (order minus runIndex) start
        // at zero.
        order = 1;
        runIndex = 1;
        vegDic = new Dictionary<string, int>();
        dogSee = 1;
        tixian = 0;
    }
}
