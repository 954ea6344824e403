/*
 * Customer detail popup: InitData looks the name up in CustomerConfig by the data's id, shows 未解锁
 * or 已解锁 from isLock, then opens.
 */
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>顾客详情：名字和解锁状态。</summary>
public class CustomerDatailPage : UIBase
{
    public Text nameTF;
    public Text stateTF;
    public Button closeBt;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
    }

    public void InitData(CustomerData data)
    {
        nameTF.text = CSingleton<StaticData>.Instance.GetInfo<CustomerConfig>(data.id).Name;
        stateTF.text = data.isLock ? "未解锁" : "已解锁";
        Show();
    }
}
