/*
 * One reusable popup: each Open call sets the text and the action for the sure button, which hides
 * the popup before running it, while close only hides.
 */
using System;
using UnityEngine.UI;

/// <summary>提示弹窗：金币不足、加速、看视频领奖。</summary>
public class TipsPopUp : UIBase
{
    public Text tipTF;
    public Button sureBt;
    public Button closeBt;
    Action sure;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
        sureBt.onClick.AddListener(() =>
        {
            Hide();
            sure?.Invoke();
        });
    }

    public void OpenMonLackTips(bool isBt = false)
    {
        // isBt drops the leading "not enough coins" clause; a null action makes the sure button
        // just close the popup.
        Open((isBt ? "" : "金币不足，") + "快去收获蔬菜赚金币吧！", null);
    }

    public void OpenSpeedUPTips()
    {
        Open("观看视频，所有菜地立即成熟", () => Util.Singleton<AdControl>.Instance.ShowRwAd("speed_video", CSingleton<GameManager>.Instance.AllVegPlotSpeed));
    }

    public void OpenPublicity(Action action)
    {
        Open("观看视频，获得拉新券", () => Util.Singleton<AdControl>.Instance.ShowRwAd("publicity_video", action));
    }

    void Open(string tip, Action a)
    {
        tipTF.text = tip;
        sure = a;
        Show();
    }
}
