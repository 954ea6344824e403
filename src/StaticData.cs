/*
 * Loads the EasyExcel tables through EEDataManager and builds lookup dictionaries from them.
 * Global settings and vegetable upgrades are keyed by string id, equipment configs are grouped by
 * type, customer dialog lines are grouped by main type and then subtype, and foods are keyed by
 * vegetable id. InitInfo must run before any dictionary is read. The GetInfo methods pass straight
 * through to the manager.
 */
using System.Collections.Generic;
using UnityEngine;
using EasyExcel;
using EasyExcelGenerated;

public class StaticData : CSingleton<StaticData>
{
    //列举所有静态数据
    private readonly EEDataManager _eeDataManager = new EEDataManager();
    public Dictionary<string, GlobalConfig> globalDic = new Dictionary<string, GlobalConfig>();
    public Dictionary<string, UpVegConfig> upVegConfigDic = new Dictionary<string, UpVegConfig>();
    public Dictionary<int, List<EquipConfig>> equipTypeDic = new Dictionary<int, List<EquipConfig>>();
    public Dictionary<DuBaiMainType, Dictionary<DuBaiType, List<CustomerTalkConfig>>> duDic = new Dictionary<DuBaiMainType, Dictionary<DuBaiType, List<CustomerTalkConfig>>>();
    public Dictionary<string, FoodConfig> foodDicByVid = new Dictionary<string, FoodConfig>();
    /// <summary>
    /// 初始化静态表
    /// </summary>
    public void InitInfo()
    {
        // The tables must be loaded before any GetInfoList call below.
        _eeDataManager.Load();

        List<GlobalConfig> globalList= GetInfoList<GlobalConfig>();

        for (int i = 0; i < globalList.Count; i++)
        {
            // On a duplicate ID the first row is kept and later rows are ignored. The upgrade
            // table below uses the same rule.
            if (!globalDic.ContainsKey(globalList[i].ID))
            {
                globalDic.Add(globalList[i].ID, globalList[i]);
            }
        }

        List<UpVegConfig> upVegConfigList= GetInfoList<UpVegConfig>();

        for (int i = 0; i < upVegConfigList.Count; i++)
        {
            if (!upVegConfigDic.ContainsKey(upVegConfigList[i].Id))
            {
                upVegConfigDic.Add(upVegConfigList[i].Id, upVegConfigList[i]);
            }

            
        }

        List<EquipConfig> equip = GetInfoList<EquipConfig>();

        for (int i = 0; i < equip.Count; i++)
        {
            // Configs are grouped by their integer EquipType, and each list keeps the table's row
            // order.
            if (!equipTypeDic.ContainsKey(equip[i].EquipType))
            {
                List<EquipConfig> equipConfigs = new List<EquipConfig>();
                equipConfigs.Add(equip[i]);
                equipTypeDic.Add(equip[i].EquipType, equipConfigs);
            }
            else
            {
                equipTypeDic[equip[i].EquipType].Add(equip[i]);
            }
        }

        var dialog = GetInfoList<CustomerTalkConfig>();

        for (int i = 0; i < dialog.Count; i++)
        {
            // Two-level grouping: the integer MainType and Type columns are cast to enums and used
            // as the outer and inner keys. A new inner list is created the first time each pair
            // appears.
            if (!duDic.ContainsKey((DuBaiMainType)dialog[i].MainType))
            {
                Dictionary<DuBaiType, List<CustomerTalkConfig>> duBaiDic = new Dictionary<DuBaiType, List<CustomerTalkConfig>>();
                List<CustomerTalkConfig> talkConfigs = new List<CustomerTalkConfig>();
                talkConfigs.Add(dialog[i]);
                duBaiDic.Add((DuBaiType)dialog[i].Type, talkConfigs);
                duDic.Add((DuBaiMainType)dialog[i].MainType, duBaiDic);
            }
            else
            {
                if (!duDic[(DuBaiMainType)dialog[i].MainType].ContainsKey((DuBaiType)dialog[i].Type))
                {
                    List<CustomerTalkConfig> talkConfigs = new List<CustomerTalkConfig>();
                    talkConfigs.Add(dialog[i]);
                    duDic[(DuBaiMainType)dialog[i].MainType].Add((DuBaiType)dialog[i].Type, talkConfigs);
                }
                else
                {
                    duDic[(DuBaiMainType)dialog[i].MainType][(DuBaiType)dialog[i].Type].Add(dialog[i]);
                }
            }

        }

        var food = GetInfoList<FoodConfig>();

        for (int i = 0; i < food.Count; i++)
        {
            // Add throws on a repeated VegId, so each vegetable may be tied to at most one food
            // row.
            foodDicByVid.Add(food[i].VegId, food[i]);
        }

    }

    public List<T> GetInfoList<T>() where T : EERowData
    {
        return _eeDataManager.GetList<T>();

    }

    public T GetInfo<T>(int id) where T : EERowData
    {
        return _eeDataManager.Get<T>(id);
    }

    public T GetInfo<T>(string id) where T : EERowData
    {
        return _eeDataManager.Get<T>(id);
    }

    /// <summary>
    /// Ids with no row are skipped, so the result keeps input order but can be shorter than idList.
    /// Duplicate ids yield duplicate rows.
    /// </summary>
    public List<T> GetInfoListInId<T>(List<int> idList) where T : EERowData
    {
        List<T> temp=new List<T>();

        foreach (var item in idList)
        {
            T t= GetInfo<T>(item);
            if(t!=null)
            {
                temp.Add(t);
            }
        }

        return temp;
    }

    public float[] GetGlobal(string s)
    {
        // The row is dereferenced directly, so the key must exist in the GlobalConfig table.
        GlobalConfig info = GetInfo<GlobalConfig>(s);
        return info.FloatVal;
    }
}
