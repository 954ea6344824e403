/*
 * Order page listing the current order's requirement rows and the remaining lottery draws. Show
 * logs a usage event through AdControl and calls SetNum. SetNum resolves the order config (the
 * last one if past the table), refreshes the draw counter and fills each row.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class OrderPage : UIBase
{
    public Text numTF;
    public List<OrderDetailScript> orderList;
    OrderConfig config;
    public RunLightScript runLight;
    public Button closeBt, addBt;
    public string guideVegId;
    // Start is called before the first frame update
    void Start()
    {
        closeBt.onClick.AddListener(() =>
        {
            Hide();
            Singleton<AdControl>.Instance.ShowPicDeal(Const.dddzp_half);
        });
        addBt.onClick.AddListener(() =>
        {
            // Advances the order without checking the requirements, then rebuilds the vegetable
            // counters for the new order and saves.
            RunLightCtro.runLight.order++;
            CSingleton<RunLightCtro>.Instance.ResetData();
            RunLightCtro.Save();
            SetNum();
        });
    }

    public override void Show()
    {
        base.Show();
        Util.Singleton<AdControl>.Instance.UMTimesSave("dddzp_show", "");
        SetNum();
    }
    public void SetNum()
    {
        config = CSingleton<StaticData>.Instance.GetInfo<OrderConfig>(RunLightCtro.runLight.order);
        if (config == null)
        {
            var list = CSingleton<StaticData>.Instance.GetInfoList<OrderConfig>();
            config = list[list.Count - 1];
        }
        runLight.UpdTime();
        for (int i = 0; i < config.VegId.Length; i++)
        {
            orderList[i].Init(config.VegId[i], config.VegNum[i]);
        }
        // order starts at 1, so order minus one is the number of orders already completed.
        numTF.text = (RunLightCtro.runLight.order - 1).ToString();
    }
}
