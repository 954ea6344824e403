/*
 * A panel that shows yesterday's unclaimed coins with a claim button, or today's running total
 * when yesterday's is 0. Claiming grants the amount as a Red reward and clears it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class PigMoneyUI : UIBase
{
    public Button btnClose;
    public Button btnGet;

    public Text txtIcon;

    private void Start()
    {
        btnClose.onClick.AddListener(() => { Hide(); });
        btnGet.onClick.AddListener(OnGet);
    }

    public override void Show()
    {
        base.Show();

        UpdateUI();
    }

    void UpdateUI()
    {
        // 是否有领取
        btnGet.gameObject.SetActive(false);
        if (PigMoneyData.instance.LastDayPigMoney > 0)
        {
            btnGet.gameObject.SetActive(true);
            txtIcon.text = string.Format("{0}<size=30>%进度值</size>", PigMoneyData.instance.LastDayPigMoney.ToString("f2"));
        }
        else
        {
            txtIcon.text = string.Format("{0}<size=30>%进度值</size>", PigMoneyData.instance.TodayDayPigMoney.ToString("f2"));
        }
    }

    /// <summary>
    /// Mirrors the button rule in UpdateUI: true exactly when there is something to claim.
    /// </summary>
    public bool GetRed()
    {
        var show = false;
        if (PigMoneyData.instance.LastDayPigMoney > 0)
        {
            show = true;
        }
        return show;
    }

    void OnGet()
    {
        CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Red, PigMoneyData.instance.LastDayPigMoney));
        // Clearing after granting means a repeated tap finds nothing, and UpdateUI then hides the
        // button.
        PigMoneyData.instance.LastDayPigMoney = 0;
        UpdateUI();
    }
}
