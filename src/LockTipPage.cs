/*
 * Unlock popup shared by equipment slots and vegetables. Each InitData overload fills the texts
 * and decides whether the unlock button shows. Pressing it extends the plot if an equipment slot
 * was given, or hands the vegetable to GameManager.PlantSeed otherwise, and then hides the page.
 * Extending checks the coin balance against the slot's config price before it spends anything.
 */
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>解锁提示：设备的解锁状态（未解锁的菜地可扩建），或蔬菜的解锁价格和解锁按钮。</summary>
public class LockTipPage : UIBase
{
    public Text nameTF;
    public Text desTF;
    public Button unlockBt;
    public Button closeBt;
    VegData vegData;
    EquipBaseData plot;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
        unlockBt.onClick.AddListener(() =>
        {
            // plot is set only by the equipment overload and cleared by the vegetable one, so it
            // decides which action the shared button runs.
            if (plot != null) ExtendPlot();
            else CSingleton<GameManager>.Instance.PlantSeed(vegData);
            Hide();
        });
    }

    public void InitData(EquipBaseData data)
    {
        plot = data;
        nameTF.text = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(data.equipId).Name;
        desTF.text = data.isLock ? "未解锁" : "已解锁";
        // Only locked slots whose EquipType name contains Veg (VegPlot1 to VegPlot4) get the
        // button; Table1 and Warehouse never show it.
        unlockBt.gameObject.SetActive(data.isLock && data.type.ToString().Contains("Veg"));
        Show();
    }

    public void InitData(VegData data)
    {
        // Clearing plot keeps a slot from an earlier opening from hijacking the button.
        plot = null;
        vegData = data;
        VegConfig c = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(data.vegId);
        nameTF.text = c.Name;
        desTF.text = "解锁需要金币：" + c.LockCondition.ConvertMoney();
        unlockBt.gameObject.SetActive(data.isLock);
        Show();
    }

    /// <summary>
    /// 扩建菜地：UpPar[0] 为价格
    /// </summary>
    void ExtendPlot()
    {
        float price = CSingleton<StaticData>.Instance.GetInfo<EquipConfig>(plot.equipId).UpPar[0];
        // With too few coins, the player gets a tip with the price and the money-lack popup, and
        // nothing is charged.
        if (MainPlayManager.playData.coin < price)
        {
            TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(price));
            UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
            return;
        }
        CSingleton<AudioManager>.Instance.Play(Const.Pay_Success);
        // The price is spent as a negative Gold reward, so AddRew animates the coin counter down
        // and saves before the plot is extended.
        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -price));
        CSingleton<GameManager>.Instance.ExtendVegPlot(plot.type);
    }
}
