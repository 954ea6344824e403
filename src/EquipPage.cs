/*
 * Equipment page that redraws one VegUpItem per vegetable row on every Show and whenever either
 * equipment refresh event fires. ItemLocaltion records the requested tab and item id, then shows
 * the page.
 */
using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>设备页：蔬菜页签每种蔬菜一行升级项（其他页签在此代码中没有内容）。</summary>
public class EquipPage : UIBase
{
    public Button closeBt;
    public List<VegUpItem> vegItems;
    public EquipPageType tab;
    public string itemId;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
        EventSystem.Register((int)EventId.RefreshEquipVegNumPage, o => RefreshPage());
        EventSystem.Register((int)EventId.RefreshEquipPageByType, o => RefreshPage());
    }

    public override void Show()
    {
        base.Show();
        RefreshPage();
    }

    public void ItemLocaltion(EquipPageType t, string id)
    {
        tab = t;
        itemId = id;
        Show();
    }

    public void RefreshPage()
    {
        List<VegConfig> configs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
        for (int i = 0; i < vegItems.Count; i++)
        {
            // Row i shows the i-th VegConfig. vegItems must not outnumber the table, and each
            // shown config's id must already be a key in vegDic, or the lookups throw.
            vegItems[i].Init(MainPlayManager.playData.vegDic[configs[i].Id]);
        }
    }
}
