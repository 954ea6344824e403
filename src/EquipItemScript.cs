/*
 * Equipment slot in the scene: Init stores the slot and sets its label the way the desk does. Of
 * all the types, only Warehouse makes the button open WarehoursePage.
 */
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>其他设备（仓库）：显示它的设备，点击仓库打开仓库页。</summary>
public class EquipItemScript : EquipBase
{
    public Text nameTF;
    public Button equipBt;
    public EquipBaseData data;

    void Awake()
    {
        equipBt.onClick.AddListener(() =>
        {
            if (equipType == EquipType.Warehouse) UIManager.Instance.Show<WarehoursePage>();
        });
    }

    public void Init(EquipBaseData d, bool isNew)
    {
        data = d;
        // Locked slots skip the config lookup, so a locked slot needs no valid equipId.
        nameTF.text = d.isLock ? "未解锁" : CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(d.equipId).Name;
    }
}
