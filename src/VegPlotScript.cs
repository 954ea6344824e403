/*
 * One farm plot driven by its VegPlotData: clicks branch on state to the unlock tip, the seed page
 * or the reward, Update counts growth down each frame, and the callbacks plant, ripen or unlock
 * the plot.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>菜地：显示状态，点击解锁/种植/收获，种下后按帧生长。</summary>
public class VegPlotScript : EquipBase
{
    public Text stateTF;
    public Button plotBt;
    public VegPlotData data;

    /// <summary>
    /// True only while planted with time left; an empty or ripe plot gives false.
    /// </summary>
    public bool IsGrowUp => data.vegId != "" && data.growTime > 0;

    void Awake()
    {
        plotBt.onClick.AddListener(() =>
        {
            if (data.isLock)
            {
                // Opens the tip for the first still-locked purchase entry of this plot's equip
                // type.
                UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.equipBuyDic[equipType].Find(e => e.isLock));
            }
            else if (data.vegId == "")
            {
                CSingleton<GameManager>.Instance.SelectVegPlot(equipType);
                UIManager.Instance.Show<VegSeedPage>();
            }
            else if (!IsGrowUp && !UIManager.Instance.GetBase<RedPage>().isOpen)
            {
                // Ripe plot, and only while the red page is closed: shows the reward, then empties
                // and saves the plot; a growing plot ignores the click.
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Veg, MainPlayManager.playData.vegDic[data.vegId]);
                data.vegId = "";
                MainPlayManager.SavePlayData();
                ShowState();
            }
        });
    }

    void Update()
    {
        // data stays null until Init runs.
        if (data == null || !IsGrowUp) return;
        float last = data.growTime;
        data.growTime -= Time.deltaTime;
        // Saved each time the shown second changes, so a restart keeps the time left.
        if (System.Math.Ceiling(data.growTime) < System.Math.Ceiling(last)) MainPlayManager.SavePlayData();
        ShowState();
    }

    public void Init(VegPlotData d)
    {
        data = d;
        ShowState();
    }

    void ShowState()
    {
        // A growing plot shows the rounded-up seconds, e.g. growTime 2.1 shows 3秒; 0 or less shows
        // 可收获.
        stateTF.text = data.isLock ? "未解锁" : data.vegId == "" ? "空地" : IsGrowUp
            ? CSingleton<StaticData>.Instance.GetInfo<VegConfig>(data.vegId).Name + " " + System.Math.Ceiling(data.growTime) + "秒"
            : "可收获";
    }

    public void PlantCallback(VegConfig c)
    {
        data.vegId = c.Id;
        data.growTime = c.GrowTime;
        ShowState();
    }

    public void SpeedCallback()
    {
        // Zero makes IsGrowUp false, so the plot is ripe at once and Update stops counting.
        data.growTime = 0;
        MainPlayManager.SavePlayData();
        ShowState();
    }

    public void ExtendCallback()
    {
        EquipBaseData e = MainPlayManager.playData.equipBuyDic[equipType][0];
        e.isLock = data.isLock = false;
        data.equipId = e.equipId;
        MainPlayManager.playData.lockPlotIndex++;
        MainPlayManager.SavePlayData();
        ShowState();
    }
}
