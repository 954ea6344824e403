using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>解锁提示：设备的解锁状态，或蔬菜的解锁价格和解锁按钮。</summary>
public class LockTipPage : UIBase
{
    public Text nameTF;
    public Text desTF;
    public Button unlockBt;
    public Button closeBt;
    VegData vegData;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
        unlockBt.onClick.AddListener(() =>
        {
            CSingleton<GameManager>.Instance.PlantSeed(vegData);
            Hide();
        });
    }

    public void InitData(EquipBaseData data)
    {
        nameTF.text = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(data.equipId).Name;
        desTF.text = data.isLock ? "未解锁" : "已解锁";
        unlockBt.gameObject.SetActive(false);
        Show();
    }

    public void InitData(VegData data)
    {
        vegData = data;
        VegConfig c = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(data.vegId);
        nameTF.text = c.Name;
        desTF.text = "解锁需要金币：" + c.LockCondition.ConvertMoney();
        unlockBt.gameObject.SetActive(data.isLock);
        Show();
    }
}
