/*
 * Shows the current order's vegetable targets on the main screen and lets the player claim the
 * order once every target is met. InitData resolves the order config and fills the item widgets,
 * then CheckGet sets the claim flag and the red marker. Both rerun on each VegClick event. A click
 * claims a finished order and then always opens OrderPage.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class MainOrder : MonoBehaviour
{
    public List<OrderItemScript> orderList;
    public Button getBt;
    public GameObject red;
    bool toGet;
    public bool isGet;
    OrderConfig config;
    private void Awake()
    {
        // Only the instance flagged isGet registers itself as the shared RunLightCtro.mainOrder
        // reference.
        if (isGet)
        {
            RunLightCtro.mainOrder = this;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        getBt.onClick.AddListener(() =>
        {
            if (toGet)
            {
                RunLightCtro.runLight.order++;
                Singleton<AdControl>.Instance.UMTimesSave("order_arrive", (RunLightCtro.runLight.order - 1).ToString());
                // ResetData runs after the increment, so the counters are rebuilt for the new
                // order's vegetables.
                CSingleton<RunLightCtro>.Instance.ResetData();
                RunLightCtro.Save();
                InitData();
                CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.PromotedCount, 1);
            }
            UIManager.Instance.Show<OrderPage>();

            if (!GuideCtro.guideData.isGuided)
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            }
        });
        EventSystem.Register(EventEnum.VegClick, InitData);
    }
    public void InitData(object o = null)
    {
        config = CSingleton<StaticData>.Instance.GetInfo<OrderConfig>(RunLightCtro.runLight.order);
        if (config == null)
        {
            var list = CSingleton<StaticData>.Instance.GetInfoList<OrderConfig>();
            // An order number past the end of the table falls back to the last configured order.
            config = list[list.Count - 1];
        }
        for (int i = 0; i < config.VegId.Length; i++)
        {
            orderList[i].Init(config.VegId[i], config.VegNum[i]);
        }
        CheckGet();
    }
    public void CheckGet(object o=null)
    {
        bool isAllGet = true;
        // Needs config from InitData and every VegId present as a vegDic key, or the lookup
        // throws.
        for (int i = 0; i < config.VegId.Length; i++)
        {
            if (RunLightCtro.runLight.vegDic[config.VegId[i]] < config.VegNum[i])
            {
                isAllGet = false;
            }
        }
        red.SetActive(isAllGet);
        toGet = isAllGet;
    }
}
