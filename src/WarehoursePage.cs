/*
 * Warehouse popup. It lists every vegetable in table Order using reusable VegItem rows and shows
 * the total stored vegetable amount against the capacity of the current warehouse level. The
 * configs list is loaded and sorted on first use, by either Show or GetMinCost.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class WarehoursePage : UIBase
{
    public Text proText;
    public Image proImage;
    public Text capacityText;
    public Transform contentTran;
    public VegItem itemPrefab;
    public Button closeBtn;

    private List<EasyExcelGenerated.VegConfig> configs = new List<EasyExcelGenerated.VegConfig>();
    private List<VegItem> itemList=new List<VegItem>();
    // Start is called before the first frame update
    void Start()
    {
        closeBtn.onClick.AddListener(Hide);
    }

    public override void Show()
    {
        base.Show();
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => {
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();           
        }, 1f, 1, false, PETimeUnity.Second);
        
        if (configs.Count==0)
        {
            configs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.VegConfig>();
            // Sorts ascending by Order, so row order on screen follows the Order column.
            configs.Sort((v1, v2) =>
            {
                return v1.Order.CompareTo(v2.Order);
            });
        }
        for (int i = 0; i < configs.Count; i++)
        {
            // A new row is created only when there are more configs than existing rows. Existing
            // rows are re-initialised in place.
            if (itemList.Count - 1 < i)
            {
                VegItem item=Instantiate<VegItem>(itemPrefab, contentTran);
                itemList.Add(item);
            }
            itemList[i].Init(configs[i]);
        }
        int id = MainPlayManager.playData.equipDic[EquipType.Warehouse].equipId;
        // The capacity row is taken by list position equipId − 1, so equipment ids must be 1-based
        // and match table order. For example, equipId 3 reads the third row's UpPar[1].
        float max= CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.EquipConfig>()[id - 1].UpPar[1];
        float nowNum = 0;
        foreach (var item in MainPlayManager.playData.vegDic)
        {
            nowNum += item.Value.vegNum;
        }
        capacityText.text = string.Format("{0}kg/{1}kg", nowNum, max);
        // For example, 450 stored out of 600 gives a fill of 0.75 and "75%".
        proImage.fillAmount = nowNum / max;
        proText.text = ((int)(nowNum / max * 100)) + "%";

        Util.Singleton<AdControl>.Instance.UMTimesSave("storehouse_show", "");
    }

    public override void Hide()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        base.Hide();

        MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        Util.Singleton<AdControl>.Instance.ShowPicDeal(Const.storehouse_half);
    }

    public float GetMinCost()
    {
        if (configs.Count==0)
        {
            configs = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.VegConfig>();
            configs.Sort((v1, v2) =>
            {
                return v1.Order.CompareTo(v2.Order);
            });
        }
        // Returns the PlantCost of the vegetable that sorts first by Order.
        return configs[0].PlantCost;
    }
}
