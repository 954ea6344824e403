/*
 * Runs the lottery wheel. A start click spends one draw after a rewarded ad, GetRandom picks the
 * target light by weight, and CalculaGe sets the step where slowing begins. RunCircle then moves
 * the highlight one light per timer task and reschedules itself. The wheel passes its starting
 * light circle times before it may stop on the target, then pays a red packet or a WeChat
 * withdrawal; isRun blocks new spins meanwhile.
 */
using EasyExcelGenerated;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Util;

public class RunLightScript : MonoBehaviour
{
    public List<LightItem> lightList;
    public Button startBt;
    public Text timeTF;
    public GameObject li;
    public Animator ani;
    bool isRun;
    int circle;
    private List<float> speed;
    private List<float> startTime;
    int choose;
    int runGe;
    int slowGe;
    /// <summary>
    /// Timings are in seconds. startTime ramps from 0.2 down to 0.12 over five steps, and speed
    /// gives the cruise delay per lap count, with 0.1 on the final approach.
    /// </summary>
    public RunLightScript()
    {
        circle = 3;
        speed = new List<float>() { 0.05f, 0.05f, 0.05f, 0.1f };
        startTime = new List<float>() { 0.2f, 0.175f, 0.15f, 0.135f, 0.12f };
    }
    int runIndex;
    private void Awake()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        startBt.onClick.AddListener(() =>
        {
            if (isRun)
            {
                TipScript.mThis.ShowTip("请稍后操作");
                return;
            }
            if (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex > 0)
            {
                // The draw is spent, saved and started only inside the ad callback.
                Singleton<AdControl>.Instance.ShowRwAd("dddzp_cj_video",
                () =>
                {
                    isRun = true;
                    RunLightCtro.runLight.runIndex++;
                    Singleton<AdControl>.Instance.UMTimesSave("order_cj", (RunLightCtro.runLight.runIndex - 1).ToString());
                    RunLightCtro.Save();
                    RunDeal();
                    UpdTime(false);
                });
            }
            else
            {
                TipScript.mThis.ShowTip("暂无抽奖机会");
            }
        });
        for (int i = 0; i < lightList.Count; i++)
        {
            lightList[i].Init(i, curChoose == i);
        }
    }
    public void UpdTime(bool isShow = true)
    {
        timeTF.text = "次数:" + (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex);
        if (!isShow)
        {
            ani.SetBool("run", false);
            li.SetActive(false);
        }
        else
        {
            if (RunLightCtro.runLight.order - RunLightCtro.runLight.runIndex > 0)
            {
                ani.SetBool("run", true);
                li.SetActive(true);
            }
            else
            {
                ani.SetBool("run", false);
                li.SetActive(false);
            }
        }
    }
    public void RunDeal()
    {
        nowCircle = 0;
        runIndex = 0;
        firChoose = curChoose;
        checkOut = false;
        GetRandom();
        CalculaGe();
        RunCircle();
    }
    public void GetRandom()
    {
        // runIndex was already incremented, so runIndex - 1 selects the config row for this draw.
        var info = CSingleton<StaticData>.Instance.GetInfo<OrderConfig>(RunLightCtro.runLight.runIndex - 1);
        if (info == null)
        {
            var list = CSingleton<StaticData>.Instance.GetInfoList<OrderConfig>();
            info = list[list.Count - 1];
        }
        // Weighted pick over Power against a roll of 0 to 99. Weights 50, 30, 20 with a roll of 65
        // pass 50, then hit 80, so choose is 1; if the weights never exceed the roll, choose stays
        // 0.
        var roll = UnityEngine.Random.Range(0, 100);
        int sum = 0;
        choose = 0;
        for (int i = 0; i < info.Power.Length; i++)
        {
            sum += info.Power[i];
            if (roll < sum)
            {
                choose = i;
                break;
            }
        }
    }
    public void CalculaGe()
    {
        // runGe is the forward distance from the current light to the target; with 8 lights,
        // current 5 and target 2, the else branch gives 8 - 1 - 5 + 2 = 4.
        if (choose - curChoose > 0)
        {
            runGe = choose - curChoose;
        }
        else
        {
            runGe = lightList.Count - 1 - curChoose + choose;
        }
        // slowGe is the step at which FindTime starts decelerating: 3 laps of 8 lights, plus 4,
        // minus 4, gives 24.
        slowGe = circle * lightList.Count + runGe - 4;
    }
    int firChoose;
    int curChoose;
    int nowCircle;
    bool checkOut;
    public void RunCircle()
    {
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            lightList[curChoose].DealChange(false);
            if (curChoose == lightList.Count - 1)
            {
                curChoose = 0;
            }
            else
            {
                curChoose++;
            }
            lightList[curChoose].DealChange(true);

            if (checkOut && curChoose == choose)
            {
                lightList[curChoose].BlLight(() =>
                {
                    isRun = false;
                    if (lightList[choose].type == 0)
                    {
                        UIManager.Instance.GetBase<RedPage>().OrderOpenRed(RedIn.Order);
                    }
                    else
                    {
                        //提现
                        WeChatContral.Instance.Withdraw(lightList[curChoose].config.Key, (str) =>
                        {
                            // A result of "1" is success. Codes 402 or 209 also count as withdrawn
                            // and show the success page, 214 only shows a rate tip, any other
                            // non-empty result shows a failure tip, and an empty one shows
                            // nothing.
                            if (str == "1")
                            {
                                TipScript.mThis.ShowTip("提现成功，请留意微信信息！");
                                RunLightCtro.runLight.tixian++;
                                RunLightCtro.Save();
                                UIManager.Instance.GetBase<CashSucPage>().OrderOpen(lightList[choose].config);
                            }
                            else if (str.Contains("402")|| str.Contains("209"))
                            {
                                RunLightCtro.runLight.tixian++;
                                RunLightCtro.Save();
                                UIManager.Instance.GetBase<CashSucPage>().OrderOpen(lightList[choose].config);
                                TipScript.mThis.ShowTip("该额度只能提现1次!");
                            }
                            else if (str.Contains("214"))
                            {
                                TipScript.mThis.ShowTip("提现过于频繁，请稍后再试！");
                            }
                            else if (str != "")
                            {
                                TipScript.mThis.ShowTip("提现失败！");
                            }
                        });
                    }
                    // Runs right after the withdrawal request is sent, without waiting for its
                    // callback, and relights the highlight if draws remain.
                    UpdTime();
                });
            }
            else
            {
                // Each return to the starting light counts a lap; after circle laps, checkOut is
                // set.
                if (curChoose == firChoose)
                {
                    nowCircle++;
                    if (nowCircle >= circle)
                    {
                        checkOut = true;
                    }
                }
                runIndex++;
                RunCircle();
            }
        }, FindTime(), 1, false, PETimeUnity.Second);
    }

    public float FindTime()
    {
        if (runIndex < 5)
        {
            return startTime[runIndex];
        }
        else if (runIndex >= slowGe)
        {
            // From slowGe the ramp runs in reverse: step slowGe gives startTime[4] = 0.12, and
            // slowGe + 4 gives startTime[0] = 0.2.
            return startTime[4 - (runIndex - slowGe)];
        }
        else
        {
            // Otherwise the cruise delay for the current lap applies; nowCircle reaches 3 after
            // the last lap and picks 0.1.
            return speed[nowCircle];
        }
    }

}
