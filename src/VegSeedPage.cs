/*
 * Awake builds one click row per VegConfig; every Show rewrites the rows, with the unlock cost for
 * locked vegetables and the plant cost for the rest.
 */
using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>种子页：每种蔬菜一行，点击种植（未解锁时解锁）。</summary>
public class VegSeedPage : UIBase
{
    public Button closeBt;
    List<VegConfig> configs;
    List<Text> rowTFs = new List<Text>();

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
        configs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
        for (int i = 0; i < configs.Count; i++)
        {
            // Captured per iteration so each button plants its own vegetable; a lambda using i
            // would see its final value.
            string id = configs[i].Id;
            Button bt = new GameObject("rowBts" + i).AddComponent<Button>();
            bt.transform.SetParent(transform);
            bt.onClick.AddListener(() => CSingleton<GameManager>.Instance.PlantSeed(MainPlayManager.playData.vegDic[id]));
            rowTFs.Add(bt.gameObject.AddComponent<Text>());
        }
    }

    public override void Show()
    {
        base.Show();
        UpdateUI();
    }

    public void UpdateUI()
    {
        for (int i = 0; i < rowTFs.Count; i++)
        {
            // rowTFs and configs line up by index because Awake built row i from configs[i].
            rowTFs[i].text = configs[i].Name + (MainPlayManager.playData.vegDic[configs[i].Id].isLock
                ? " 解锁:" + configs[i].LockCondition.ConvertMoney()
                : " 种植:" + configs[i].PlantCost.ConvertMoney());
        }
    }
}
