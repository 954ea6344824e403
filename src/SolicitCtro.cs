/*
 * Drives the customer-attracting button: eight clicks spend one saved ticket and spawn a normal
 * customer, with a ticket count label and a click progress bar. Tickets refill up to 15. Init
 * credits time passed since solicitLockTime when called, and BackTimeDeal adds one ticket per
 * 30-second bar fill. With no tickets, a click opens an ad popup whose callback grants 15 more. A
 * bell animation repeats and restarts its timer after each click, and finished rounds feed the
 * main and daily task counters.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SolicitCtro : MonoBehaviour
{
    [Tooltip("进度条")]
    public GameObject proGo;

    [Tooltip("拉新生按钮")]
    public Button solicitBtn;

    [Tooltip("一键拉新按钮")]
    public Button oneKeyBtn;

    [Tooltip("进度图片")]
    public Image proImage;

    [Tooltip("进度文字")]
    public Text proText;

    /// <summary>
    /// Clicks in the current round, from 0 to ClickCount; it is a float so the fill division below
    /// is not integer division.
    /// </summary>
    private float progress = 0;
    private const int ClickCount = 8;

    [Tooltip("铃铛动画")]
    public Animator bell;

    [Tooltip("铃铛粒子")]
    public ParticleSystem par;

    [Tooltip("拉新次数文本")]
    public Text timesTF;

    /// <summary>
    /// Set in Awake to the last instance that woke.
    /// </summary>
    public static SolicitCtro mThis = null;

    private int maxTimes = 15;

    private int backTimes;
    public Image proImg;
    private Tween proTwe=null;
    void Awake()
    {
        solicitBtn.onClick.AddListener(OnBtnClick);
        oneKeyBtn.onClick.AddListener(OnOneKeyClick);

        DealBellAni();

        mThis = this;
    }

    public void Init()
    {
        if (MainPlayManager.playData.solicitTimes < maxTimes)
        {
            TimeSpan ts = TimeExtension.ForTimeToNextDay(MainPlayManager.playData.solicitLockTime);
            // Credits one ticket per maxTimes seconds of the span, capped at maxTimes. Example:
            // 100 s with 2 tickets adds 6, giving 8; with 12 tickets the total caps at 15.
            if (MainPlayManager.playData.solicitTimes + (int)(ts.TotalSeconds / maxTimes) >= maxTimes)
            {
                MainPlayManager.playData.solicitTimes = maxTimes;
            }
            else
            {
                MainPlayManager.playData.solicitTimes += (int)(ts.TotalSeconds / maxTimes);
            }
            // Resets the reference time so the same span is not credited twice.
            MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
            MainPlayManager.SavePlayData();
            if (MainPlayManager.playData.solicitTimes < maxTimes)
            {
                backTimes = 0;
                BackTimeDeal();
            }
        }
        timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
    }


    /// <summary>
    /// Acts only while a refill tween is running, and clears the bar.
    /// </summary>
    public void StopTwe()
    {
        if(proTwe!=null)
        {
            proTwe.Kill();
            proTwe = null;
            proImg.fillAmount = 0;
        }
    }
    private void OnBtnClick()
    {
        // Progress is counted before the ticket check, so clicks made with no tickets still raise
        // it.
        progress++;
        BellAni();
        if (MainPlayManager.playData.solicitTimes == 0) // 拉新券为0，播放广告
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.GetBase<TipsPopUp>().OpenPublicity(OneKeySolicitCallBack);
            Util.Singleton<AdControl>.Instance.UMTimesSave("xc_show");
            return;
          }
        else
        {
            // The eighth click of a round resets progress, spends a ticket and spawns a customer.
            if (progress >= ClickCount)    // 点击到数目，播放新生
            {
                progress = 0;
                MainPlayManager.playData.solicitTimes--;
                Util.Singleton<AdControl>.Instance.UMTimesSave("zlgk_clikc");
                MonoSingleton<CustomerManager>.Instance.CreateCustomer(CustomerType.Normal);
                timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
                MainPlayManager.SavePlayData();
                if (MainPlayManager.playData.solicitTimes < maxTimes)
                {
                    // Starts the refill loop only if none is running, so two chains never overlap.
                    if(proTwe==null)
                    {
                        BackTimeDeal();
                    }
                    // Refill timing restarts from this moment.
                    MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
                }
                SolicitEvent();
                CSingleton<AudioManager>.Instance.Play(Const.Ring_2);
            }
            else
            {
                CSingleton<AudioManager>.Instance.Play(Const.Ring_1);
            }
            // Example: 3 clicks gives a fill of 0.375 and the text "3/8".
            proImage.fillAmount = progress / ClickCount;
            proText.text = string.Format("{0}/{1}", progress, ClickCount);

            if(!GuideCtro.guideData.isGuided)
            {
                if(progress==1)
                {
                    MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
                }
                if(progress==5)
                {
                    MonoSingleton<UIGuidePanel>.Instance.TipClickDeal(GuideType.Tip);
                }
                // Progress is 0 here only right after a round completes; the guide button step
                // runs now and again one second later.
                if(progress==0)
                {
                    MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                    MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
                     {
                         MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
                     }, 1,1, false, PETimeUnity.Second);
                }
            }
        }
        // Restarts the idle bell timer, so the bell rings 3 s after the last click.
        DealBellAni();
   }
    public void BackTimeDeal()
    {
        // The bar fills linearly over maxTimes*2 = 30 s. Each completion adds a ticket, saves and
        // chains another fill until maxTimes is reached, then clears proTwe.
        proTwe=proImg.DOFillAmount(1,maxTimes*2).SetEase(Ease.Linear).OnComplete(()=>
        {
            MainPlayManager.playData.solicitTimes++;
            MainPlayManager.playData.solicitLockTime = GameClock.GetGameTime;
            MainPlayManager.SavePlayData();
            timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
            proImg.fillAmount = 0;
            if (MainPlayManager.playData.solicitTimes < maxTimes)
            {
                BackTimeDeal();
            }
            else
            {
                proTwe = null;
            }
        });
    }

    /// <summary>
    /// 拉新生处理
    /// </summary>
    private void SolicitEvent()
    {
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.Propa, 1);
        CSingleton<DayTaskAchiCtro>.Instance.AddDayTaskSave(DayTaskAndAchiType.EntertainGuests, 1);
        // While the main task guide is active, ends that guide step once the current main task's
        // counter reaches its target.
        if(MonoSingleton<UIGuidePanel>.Instance.curWeak==WeakType.MainTask)
        {
            if (TaskCtro.taskData.paraDic[(TaskType)MainTaskPage.mThis.currConfig.TaskType] >= MainTaskPage.mThis.currConfig.ParsTime)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
                MonoSingleton<UIGuidePanel>.Instance.GoNextGuide();
            }
        }
    }

    private void OnOneKeyClick()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        UIManager.Instance.Show<ShearRedPage>();
    }

    private void OneKeySolicitCallBack()
    {
        oneKeyBtn.enabled = false;
        Util.Singleton<AdControl>.Instance.UMTimesSave("xc_video");
        // Adds 15 regardless of maxTimes, so the count can go above 15; the refill bar is then
        // stopped and cleared.
        MainPlayManager.playData.solicitTimes += 15;
        timesTF.text = "x" + MainPlayManager.playData.solicitTimes;
        StopTwe();
        MainPlayManager.playData.videoNum++;
        MainPlayManager.SavePlayData();
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();
    }

    private WaitForSeconds wait = new WaitForSeconds(0.2f);
    /// <summary>
    /// Simulates maxTimes rounds of ClickCount clicks, 120 clicks 0.2 s apart or 24 s in all. It
    /// then re-enables the button, clears progress and records a one-key task.
    /// </summary>
    private IEnumerator OneKeySolicitEvent()
    {
        for (int i = 0; i < maxTimes; i++)
        {
            for (int j = 0; j < ClickCount; j++)
            {
                OnBtnClick();
                yield return wait;
            }
        }
        oneKeyBtn.enabled = true;
        progress = 0;
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();
        CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.OnePropa, 1);
    }

    public void DealBellAni()
    {
        CancelInvoke("BellAni");
        // First ring after 3 s, then every 6 s.
        InvokeRepeating("BellAni", 3, 6f);
    }

    public void BellAni()
    {
        bell.SetTrigger("playBell");
        // Particles start 0.8 s after the animation trigger.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() =>
        {
            par.Play();
        }, 0.8f, 1, false, PETimeUnity.Second);
    }
}
