/*
 * Table slot label: Init keeps the slot data and shows 未解锁 while locked, or else the EquipConfig
 * name.
 */
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>餐桌：显示它的设备。</summary>
public class DeskItemScript : EquipBase
{
    public Text nameTF;
    public EquipBaseData data;

    public void Init(EquipBaseData d)
    {
        data = d;
        nameTF.text = d.isLock ? "未解锁" : CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(d.equipId).Name;
    }
}
