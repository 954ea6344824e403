/*
 * Sign-in page with a seven-day reward strip and an online-time reward track. Show loads the
 * sign-in config once, works out today's day number and draws both sections. It then calls
 * RunOnLine every second to refresh the online track and its claim button. Both rewards are paid
 * only inside a rewarded ad callback, after which the state is saved and DealData redraws the
 * page. Closing stops the timer and refreshes the main screen's red point.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

/// <summary>
/// 签到界面
/// </summary>
public class UISignInPage : UIBase
{
    public List<RewardItem> rewardList;
    List<SignInConfig> signInInfos = new List<SignInConfig>();//签到配置表
    public List<GameObject> currMask;
    public Button getSignInPrizeBtn;
    public Button getOnlinePrizeBtn;
    public List<Transform> onlineList;
    /// <summary>
    /// The day number offered today, from 1 to 7; it equals signInDayTimes when today's reward is
    /// already taken.
    /// </summary>
    int nowSignInDayTimes;
    public Image pro;
    float onlinePro;
    int proCount;
    public Button closeBtn;
    private void Start()
    {
        getSignInPrizeBtn.onClick.AddListener(GetSignInPrize);
        getOnlinePrizeBtn.onClick.AddListener(GetOnLinePrize);
        closeBtn.onClick.AddListener(OnClose);
    }
    public override void Show()
    {
        base.Show();
        // The first online tier takes one bar unit and every later tier takes two, so four tiers
        // make 7 units that sum to a full bar.
        proCount = onlineList.Count * 2 - 1;
        if (signInInfos.Count == 0)
        {
            signInInfos = CSingleton<StaticData>.Instance.GetInfoList<SignInConfig>();
        }
        InitData();
        ShowRewardUI();
        ShowOnlineUI();
        getOnlinePrizeBtn.interactable = CSingleton<SignInCtro>.Instance.OnlineRed();
        InvokeRepeating("RunOnLine", 1, 1);
        Util.Singleton<AdControl>.Instance.UMTimesSave("daily_show", "");
    }

    public void DealData()
    {
        if (signInInfos.Count == 0)
        {
            signInInfos = CSingleton<StaticData>.Instance.GetInfoList<SignInConfig>();
        }
        InitData();
        ShowRewardUI();
        ShowOnlineUI();
    }
    private void InitData()
    {
        if (NewSignInDay())
        {
            // A new day offers the day after the last claimed one. After day 7 it wraps to day 1,
            // and the claimed count is reset in memory here without being saved by this method.
            nowSignInDayTimes = SignInCtro.signInData.signInDayTimes + 1;
            if (nowSignInDayTimes > 7)
            {
                nowSignInDayTimes = 1;
                SignInCtro.signInData.signInDayTimes = 0;
            }
        }
        else
        {
            // On the same day, today's number equals the claimed count, which disables the claim
            // button.
            nowSignInDayTimes = SignInCtro.signInData.signInDayTimes;
        }
        onlinePro = 0;
        Debug.Log(string.Format("已在线{0}秒", SignInCtro.signInData.onlineTimes));
    }
    //检测所有奖励item当前状态
    private void ShowRewardUI()
    {
        if (signInInfos == null)
        {
            return;
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            // Needs at least as many sign-in config rows as cells. Each cell is matched to its row
            // by index, while its state is decided by the row's Id.
            rewardList[i].SetData(signInInfos[i].Id, signInInfos[i].reward);
            //已领取
            if (signInInfos[i].Id < nowSignInDayTimes)
            {
                rewardList[i].SetMask(0, 1);
            }
            //待领取
            else if (signInInfos[i].Id == nowSignInDayTimes)
            {
                // Today's cell shows the current overlay until claimed, then the finished one.
                if (nowSignInDayTimes > SignInCtro.signInData.signInDayTimes)
                {
                    rewardList[i].SetMask(1, 0);
                }
                else
                {
                    rewardList[i].SetMask(0, 1);
                }
            }
            //未来天待领取
            else
            {
                rewardList[i].SetMask(0, 0);
            }
        }

        //检查是否要下一天了
        if (nowSignInDayTimes <= SignInCtro.signInData.signInDayTimes)//当天已签到
        {
            getSignInPrizeBtn.interactable = false;
        }
        else
        {
            getSignInPrizeBtn.interactable = true;
        }
    }
    private void ShowOnlineUI() 
    {
        onlinePro = 0;
        var config = CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>();
        bool otherIsFirst = false;
        for (int i = 0; i < onlineList.Count; i++)
        {
            // The online config must have at least as many rows as onlineList; durations are in
            // seconds and are shown divided by 60 as minutes.
            var curConfig = config[i];
            var tra = onlineList[i];
            tra.Find("Time1").GetComponent<Text>().text = string.Format("{0}分钟", curConfig.duration / 60);
            tra.Find("Time2").GetComponent<Text>().text = string.Format("{0}分钟", curConfig.duration / 60);
            tra.Find("Count").GetComponent<Text>().text = curConfig.reward.ToString();
            tra.Find("Count").gameObject.SetActive(true);
            if (curConfig.duration <= SignInCtro.signInData.onlineTimes)
            {
                tra.Find("Time1").gameObject.SetActive(false);
                tra.Find("Time2").gameObject.SetActive(true);
                onlinePro += 1f / proCount * (i == 0 ? 1 : 2);
                // Tiers below getOnlineGrade are claimed, so their amount is hidden and the
                // claimed flag shown; the tier equal to it gets the current highlight.
                if (SignInCtro.signInData.getOnlineGrade > i)
                {
                    tra.Find("Count").gameObject.SetActive(false);
                }
                if (SignInCtro.signInData.getOnlineGrade > i)
                {
                    tra.Find("getFlag").gameObject.SetActive(true);
                    currMask[i].SetActive(false);
                }
                else if (SignInCtro.signInData.getOnlineGrade == i)
                {
                    tra.Find("getFlag").gameObject.SetActive(false);
                    currMask[i].SetActive(true);
                }
                else
                {
                    tra.Find("getFlag").gameObject.SetActive(false);
                    currMask[i].SetActive(false);
                }
            }
            else
            {
                currMask[i].SetActive(false);
                tra.Find("Time1").gameObject.SetActive(true);
                tra.Find("Time2").gameObject.SetActive(false);
                tra.Find("getFlag").gameObject.SetActive(false);
                // Only the first unreached tier adds partial progress, so later ones stay empty.
                if (!otherIsFirst)
                {
                    if (i == 0)
                    {
                        onlinePro += 1f / proCount * ((float)SignInCtro.signInData.onlineTimes / curConfig.duration);
                    }
                    else
                    {
                        // Partial progress is measured from the previous tier's duration. With
                        // tiers at 180 and 300 seconds and 240 seconds online, 2/7 of the bar
                        // times 60/120 adds 1/7; together with reached tiers of 1/7 and 2/7, the
                        // bar fills to 4/7.
                        onlinePro += 2f / proCount * ((float)(SignInCtro.signInData.onlineTimes - config[i - 1].duration) / (curConfig.duration - config[i - 1].duration));
                    }
                    otherIsFirst = true;
                }
            }
        }
        pro.fillAmount = onlinePro;
    }

    public void RunOnLine()
    {
        if (SignInCtro.signInData.getOnlineGrade == 4)
        {
            // Stops repeating once every tier is claimed, but this tick still refreshes the button
            // and the track.
            CancelInvoke("RunOnLine");
        }
        getOnlinePrizeBtn.interactable = CSingleton<SignInCtro>.Instance.OnlineRed();
        ShowOnlineUI();
    }
    private void ShowCurrMask(int index)
    {
        for (int i = 0; i < currMask.Count; i++)
        {
            if (i == index)
            {
                currMask[i].SetActive(true);
            }
            else
            {
                currMask[i].SetActive(false);
            }
        }
    }

    private static bool NewSignInDay()
    {
        return CSingleton<SignInCtro>.Instance.IsNewDay();
    }
    /// <summary>
    /// 点击领取签到
    /// </summary>
    public void GetSignInPrize()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        if (nowSignInDayTimes <= SignInCtro.signInData.signInDayTimes)
        {
            TipScript.mThis.ShowTip("今日已领取");
            return;
        }
        Util.Singleton<AdControl>.Instance.ShowRwAd("daily7_video",
        () =>
        {
            // The amount is read from the cell at the old claimed count, which is today's cell
            // since today is that count plus one, so this must run before signInDayTimes is
            // updated.
            FlowScript.mThis.OneGold(getSignInPrizeBtn.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, rewardList[SignInCtro.signInData.signInDayTimes].num), 3, 0.3f);
            SignInCtro.signInData.signInDayTimes = nowSignInDayTimes;
            Util.Singleton<AdControl>.Instance.UMTimesSave("daily7_jl_get", SignInCtro.signInData.signInDayTimes.ToString());
            // IsNewDay compares the game clock against this stamp to decide when the next day's
            // reward opens.
            SignInCtro.signInData.lastSignInTimestamp = Helper.GetNowTimestamp();
            SignInCtro.Save();
            DealData();
            TipScript.mThis.ShowTip("领取成功");
            CSingleton<AudioManager>.Instance.Play(Const.Receive_Reward);
        });


    }

    public void GetOnLinePrize()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // Returns quietly when the next tier is not yet reached; only the fully claimed case shows
        // a tip.
        if (!CSingleton<SignInCtro>.Instance.OnlineRed())
        {
            if (SignInCtro.signInData.getOnlineGrade == 4)
            {
                TipScript.mThis.ShowTip("今日奖励已全部领取");
            }
            return;
        }
        Util.Singleton<AdControl>.Instance.ShowRwAd("online_video",
        () =>
        {
            // The tier config is read at the current grade before the increment below, so the
            // reward belongs to the tier being claimed.
            var config = CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>()[SignInCtro.signInData.getOnlineGrade];
            FlowScript.mThis.OneGold(getOnlinePrizeBtn.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Red, config.videoReward), 3, 0.3f);
            SignInCtro.signInData.getOnlineGrade++;
            SignInCtro.Save();
            // getTime runs here after the increment, so its 1 to 4 mapping yields the same minute
            // label that SignInCtro.getTime gave for this tier before it.
            Util.Singleton<AdControl>.Instance.UMDaySave("online_get", getTime());
            DealData();
            TipScript.mThis.ShowTip("领取成功");
            CSingleton<AudioManager>.Instance.Play(Const.Receive_Reward);
            UIManager.Instance.GetBase<MainPage>().StartOneSce();
            getOnlinePrizeBtn.interactable = CSingleton<SignInCtro>.Instance.OnlineRed();
        });
    }

    public string getTime()
    {
        switch (SignInCtro.signInData.getOnlineGrade)
        {
            case 1:
                return "1";
            case 2:
                return "3";
            case 3:
                return "5";
            case 4:
                return "10";
        }
        return "1";
    }

    private void OnClose()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        CancelInvoke("RunOnLine");
        Hide();
        // Closing stops the per-second refresh and updates the main screen's sign-in red point
        // from both the sign-in and online state.
        MonoSingleton<MainRedPointManager>.Instance.RefreshRedPoint(RedPointType.SignIn, CSingleton<SignInCtro>.Instance.MainRefreshRedPoint());
        Util.Singleton<AdControl>.Instance.ShowPicDeal(Const.daily_half);
    }
}
