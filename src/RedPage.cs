/*
 * Runs the cash red-envelope popup from the moment a source asks to show it until its reward is
 * paid out. A request goes through pageInit, which resets both panels, rolls the amount and sets
 * the title and show event. The player then opens the envelope through OpenDeal (often after a
 * rewarded ad), NorDeal or SuperDeal, which all go through UpdateUI and BaseOpenDeal, and collects
 * with GetDeal. GetDeal flies the rewards out through FlowScript and closes with RedHide. The flag
 * isOpen, read by OpenPass, blocks a second envelope until RedHide clears it, and call holds a
 * one-shot action for the stand and bubble sources.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UniRx;
using Util;
using Debug = UnityEngine.Debug;

//金币红包
public class RedPage : UIBase
{
    [SerializeField]
    public Button closeBt;
    [SerializeField]
    public GameObject one;
    [SerializeField]
    public GameObject two;
    [SerializeField]
    public Text desTF;
    [SerializeField]
    public Button openBt, norBt, superBt;
    [SerializeField]
    public GameObject nor, dou;
    [SerializeField]
    public Text getTF, monTF;
    [SerializeField]
    public Button getBt;
    public RedIn redIn;
    /// <summary>
    /// Set to Nor by pageInit and to Open by BaseOpenDeal; CloseDeal hides the page only while it
    /// is not Open.
    /// </summary>
    public RedState state;
    VegData vegData;
    FoodData foodData;
    //是否普通领取
    bool isGetNor;
    /// <summary>
    /// Set by pageInit and cleared only in RedHide. OpenPass returns it, so every show request is
    /// ignored while this is true.
    /// </summary>
    public bool isOpen;

    [SerializeField]
    public GameObject redBox;
    [SerializeField]
    public Text tiTF;
    [SerializeField]
    public Image proImg, proImg2;
    [SerializeField]
    public Text proTF;
    [SerializeField]
    public Button tiBt;

    [SerializeField]
    public GameObject pigAdd;
    [SerializeField]
    public Text pigNumTF;

    [SerializeField]
    public Text exTF;
    
    [SerializeField]
    public GameObject tiImg;

    [SerializeField]
    public GameObject par;
    public List<Transform> listPoint;

    public Animator li;

    /// <summary>
    /// Amount rolled by RedManager for the current source in pageInit. It is paid in full on the
    /// super path and scaled by VEGNOR_RATE on the normal path.
    /// </summary>
    float curMon;
    /// <summary>
    /// Golden-pig bonus, reset to 0 in pageInit and set in UpdateUI. GetDeal pays it only when it
    /// is non-zero.
    /// </summary>
    int pigadd;
    /// <summary>
    /// One-shot action from StandOpenRed or AirOpenRed. OpenDeal runs it once and then clears it.
    /// </summary>
    Action call;
    
    /// <summary>
    /// Button handlers are wired once here. The page itself is reset per envelope by pageInit.
    /// </summary>
    void Start()
    {
        closeBt.onClick.AddListener(CloseDeal);
        openBt.onClick.AddListener(OpenDeal);
        norBt.onClick.AddListener(NorDeal);
        superBt.onClick.AddListener(SuperDeal);
        getBt.onClick.AddListener(GetDeal);
        tiBt.onClick.AddListener(() =>
        {
            // The withdraw shortcut does nothing until the guide is finished. Once it is, it
            // collects the reward first and then opens WithdrawUI.
            if (!GuideCtro.guideData.isGuided) return;

            CSingleton<AudioManager>.Instance.BtClick();
            GetDeal();
            UIManager.Instance.Show<WithdrawUI>();
        });
    }
    
    //关闭
    public void CloseDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // After the envelope is opened the close button is hidden by BaseOpenDeal, so this hide
        // only applies to the unopened state.
        if (state != RedState.Open) RedHide();
        if (redIn == RedIn.Veg)
        {
            // For a harvest envelope the vegetable reward still flies out from the close button,
            // whether or not the page was hidden.
            FlowScript.mThis.OneGold(closeBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg), 3, 0.5f,
                CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId));
        }
    }

    //打开
    public void OpenDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // During the guide the envelope opens at once, with no ad and no call or show event, and
        // the guide is advanced.
        if (!GuideCtro.guideData.isGuided)
        {
            UpdateUI();
            BaseOpenDeal();
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        }
        else
        {
            string adName = GetAdName();
            // Sources with no ad name get the empty string and open directly. Sources with a name
            // open only inside the rewarded-ad completion callback.
            if (adName != "")
            {
                AdControl.Instance.ShowRwAd(adName, () =>
                {
                    UpdateUI();
                    BaseOpenDeal();
                    // The stored action runs after the open and is cleared, so a second open
                    // cannot run it again.
                    if (call != null)
                    {
                        call();
                        call = null;
                    }
                    DealMaiDian();
                });
            }
            else
            {
                UpdateUI();
                BaseOpenDeal();
                if (call != null)
                {
                    call();
                    call = null;
                }
                DealMaiDian();
            }
        }
    }

    //根据红包来源获取广告名称
    public string GetAdName()
    {
        // Maps each source to its rewarded-ad placement. Veg and Dog share one name, and any
        // source not listed returns the empty string.
        string fn = "";
        switch (redIn)
        {
            case RedIn.Veg:
                fn = "gain_hb_video";
                break;
            case RedIn.NewVeg:
                fn = "crop_jshb_video";
                break;
            case RedIn.UpVeg:
                fn = "crop_uphb_video";
                break;
            case RedIn.UpFood:
                fn = "dishes_uphb_video";
                break;
            case RedIn.Star:
                fn = "star_hb_video";
                break;
            case RedIn.Gold:
                fn = "cash_hb_video";
                break;
            case RedIn.Dog:
                fn = "gain_hb_video";
                break;
            case RedIn.Stand:
                fn = "kw_hb_video";
                break;
            case RedIn.Air:
                fn = "bubble_hb_video";
                break;
            case RedIn.Food:
                fn = "game_awaken_video";
                break;
        }
        return fn;
    }

    //处理非普通打开方式的埋点
    public void DealMaiDian()
    {
        // Records the "get" event for each source. Dog has no case, so opening a Dog envelope
        // records nothing here.
        switch (redIn)
        {
            case RedIn.Veg:
                AdControl.Instance.UMTimesSave("gain_hb_get");
                break;
            case RedIn.NewVeg:
                AdControl.Instance.UMTimesSave("crop_jshb_get", vegData.vegId ?? "");
                break;
            case RedIn.UpVeg:
                AdControl.Instance.UMTimesSave("crop_uphb_get");
                break;
            case RedIn.UpFood:
                AdControl.Instance.UMTimesSave("dishes_uphb_get");
                break;
            case RedIn.Star:
                AdControl.Instance.UMTimesSave("star_hb_get", MainPlayManager.playData.standNum.ToString());
                break;
            case RedIn.Gold:
                AdControl.Instance.UMTimesSave("cash_hb_get");
                break;
            case RedIn.Stand:
                AdControl.Instance.UMTimesSave("kw_hb_get");
                break;
            case RedIn.Air:
                AdControl.Instance.UMTimesSave("bubble_hb_get");
                break;
            case RedIn.Food:
                AdControl.Instance.UMTimesSave("awaken_hb_get");
                break;
        }
    }
    
    //领取普通奖励
    public void NorDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        isGetNor = true;
        // The normal amount is curMon times the first VEGNOR_RATE value, truncated for display
        // only. For example, 37.5 × 0.3 = 11.25 shows as 11, while GetDeal pays the untruncated
        // product.
        monTF.text = ((int)(curMon * CSingleton<StaticData>.Instance.GetGlobal(Const.VEGNOR_RATE)[0])).ToString();
        BaseOpenDeal();
    }

    //领取超额奖励
    public void SuperDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // Outside the guide this path runs UpdateUI, so the pig bonus and voucher progress apply.
        // During the guide it skips UpdateUI and only advances the guide.
        if (!GuideCtro.guideData.isGuided)
        {
            BaseOpenDeal();
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        }
        else
        {
            UpdateUI();
            BaseOpenDeal();
        }
    }

    //领取奖励
    public void GetDeal()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        // The normal path pays the scaled amount. The other path pays the full curMon.
        if (isGetNor)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition,
                new RewData(RewType.Red, curMon * CSingleton<StaticData>.Instance.GetGlobal(Const.VEGNOR_RATE)[0]), 5, 0.5f);
        }
        else
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition,
                new RewData(RewType.Red, curMon), 5, 0.5f);
            // The guide is advanced only on the full-amount path.
            MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
        }
        if (redIn == RedIn.Veg)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition, new RewData(RewType.Veg), 3, 0.5f,
                CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId));
        }
        // The pig bonus is sent as a separate reward, only when UpdateUI produced one.
        if (pigadd != 0)
        {
            FlowScript.mThis.OneGold(getBt.GetComponent<RectTransform>().anchoredPosition,
                new RewData(RewType.Pig, pigadd), 3, 0.5f);
        }
        RedHide();
    }

    //展示红包
    public void ShowRed(RedIn r, VegData veg)
    {
        // The data is stored only after the open check passes, so a blocked request does not
        // overwrite the envelope on screen.
        if (OpenPass(r)) return;
        vegData = veg;
        foodData = null;
        pageInit(r);
    }
    //展示红包
    public void ShowRed(RedIn r, FoodData food)
    {
        if (OpenPass(r)) return;
        vegData = null;
        foodData = food;
        pageInit(r);
    }
    //展示红包
    public void ShowRed(RedIn r)
    {
        // This overload has no data, so it suits only sources whose title does not read vegData or
        // foodData.
        pageInit(r);
    }
    //order红包打开
    public void OrderOpenRed(RedIn r)
    {
        if (OpenPass(r)) return;
        pageInit(r);
        UpdateUI();
        BaseOpenDeal();
    }
    /// <summary>
    /// The action is kept in call and run once after the envelope is opened; hiding the page drops it.
    /// </summary>
    public void StandOpenRed(RedIn r, Action a)
    {
        if (OpenPass(r)) return;
        // The action is stored before pageInit, which does not touch it.
        call = a;
        pageInit(r);
    }
    public void AirOpenRed(RedIn r, Action a)
    {
        if (OpenPass(r)) return;
        call = a;
        pageInit(r);
    }
    //初始化页面
    public void pageInit(RedIn r)
    {
        // A second request while one is open is dropped here.
        if (OpenPass(r)) return;

        // Clears the extra value left from the previous envelope. UpdateUI tests it to decide
        // whether to play the overflow animation.
        ConfigMgr.Instance.extraValue = 0;
        redIn = r;
        nor.SetActive(true);
        dou.SetActive(false);
        one.SetActive(true);
        two.SetActive(false);
        par.SetActive(false);
        li.gameObject.SetActive(false);
        state = RedState.Nor;
        redBox.SetActive(false);
        exTF.gameObject.SetActive(false);
        closeBt.gameObject.SetActive(true);
        // During the guide the envelope cannot be dismissed, so the player has to open it.
        if (!GuideCtro.guideData.isGuided)
        {
            closeBt.gameObject.SetActive(false);
        }
        // The withdraw hint shows from the start whenever the player already holds a voucher.
        // Otherwise it appears only after the overflow animation.
        tiImg.SetActive(RedWithdrawData.Instance.redData.voucher > 0);
        pigadd = 0;
        isGetNor = false;
        isOpen = true;

        // The page is shown before the switch, so the title and event are filled while it is
        // visible. Sources with no case keep the previous title text.
        Show();
        //标题和埋点

        switch (redIn)
        {
            case RedIn.Food:
                desTF.text = "恭喜获得惊喜大红包";
                AdControl.Instance.UMTimesSave("awaken_hb_show");
                break;
            case RedIn.UpFood:
                desTF.text = "恭喜成功升级" + CSingleton<StaticData>.Instance.GetInfo<FoodConfig>(foodData.foodId).Name;
                AdControl.Instance.UMTimesSave("dishes_uphb_show");
                break;
            case RedIn.Star:
                // The title reads the config row before the current starIndex; the gold case does
                // the same with goldIndex.
                desTF.text = "恭喜累计获得星星" + Helper.ConvertMoney(CSingleton<StaticData>.Instance.GetInfo<StarRedConfig>(MainPlayManager.playData.starIndex -1).StarNum);
                AdControl.Instance.UMTimesSave("star_hb_show", MainPlayManager.playData.standNum.ToString());
                break;
            case RedIn.Gold:
                desTF.text = "恭喜累计收益突破" + Helper.ConvertMoney(CSingleton<StaticData>.Instance.GetInfo<GoldRedConfig>(MainPlayManager.playData.goldIndex -1).GoldNum);
                AdControl.Instance.UMTimesSave("cash_hb_show");
                break;
            case RedIn.Veg:
                desTF.text = "恭喜成功收获" + CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId).Name + "!";
                AdControl.Instance.UMTimesSave("gain_hb_show");
                break;
            case RedIn.NewVeg:
                desTF.text = "恭喜解锁" +
                             CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId).Name;
                AdControl.Instance.UMTimesSave("crop_jshb_show", vegData.vegId);
                break;
            case RedIn.UpVeg:
                desTF.text = "恭喜成功升级" +
                             CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegData.vegId).Name;
                AdControl.Instance.UMTimesSave("crop_uphb_show");
                break;
            case RedIn.Stand:
                desTF.text = "恭喜获得丰收红包";
                AdControl.Instance.UMTimesSave("kw_hb_show");
                break;
            case RedIn.Air:
                desTF.text = "恭喜获得气泡红包";
                AdControl.Instance.UMTimesSave("bubble_hb_show");
                break;
        }

        // The collect panel reuses the same title.
        getTF.text = desTF.text;
        // The amount is rolled once per envelope. NorDeal and GetDeal derive the paid value from
        // this number.
        curMon = CSingleton<RedManager>.Instance.RandomRew(redIn);
        monTF.text = curMon.ToString();
    }
    
    public Vector3[] GetPath(Vector3 start, Vector3 middle, Vector3 end, int count)
    {
        // Samples count points at t = i/count, so the end point is never reached. For example,
        // with count 50 the step is 0.02 and the last t is 0.98.
        var ratio = (float) (1 / (decimal)count);
        Vector3[] arr = new Vector3[count];
        for (int i = 0; i < count; i++)
        {
            arr[i] = BezierCurve(start, middle, end, i * ratio);
        }
        return arr;
    }

    //根据t 返回：位于贝塞尔曲线上的点
    public Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
    {
        // Quadratic Bezier: (1-t)²·P0 + 2(1-t)t·P1 + t²·P2. For example, at t = 0.5 the weights
        // are 0.25, 0.5 and 0.25.
        Vector3 p = Vector3.zero;
        //贝塞尔公式
        float ft0 = (1 - t) * (1 - t);
        float ft1 = (1 - t) * t;
        float ft2 = t * t;
        p = P0 * ft0 + 2 * ft1 * P1 + ft2 * P2;

        //把贝塞尔返回值转换成 Vector3     
        p.y = P0.y * ft0 + 2 * ft1 * P1.y + ft2 * P2.y;
        p.z = P0.z * ft0 + 2 * ft1 * P1.z + ft2 * P2.z;
        return p;
    }

    //UI表现
    void UpdateUI()
    {
        // The pig value is scaled by the ad's ratio_cqg and the center redRate, then truncated.
        // For example, 100 × 1.5 × 0.8 gives 120. The result is also added to the piggy bank here.
        pigadd = ConfigMgr.Instance.GetPigIcon();
        if (pigadd > 0)
        {
            Debug.Log("ecpm ____金猪当前值" + pigadd);
            pigadd = (int)(pigadd * AdControl.curEcpm.ratio_cqg * CenterManager.centerData.redRate);
            Debug.Log("ecpm ____金猪后面值" + pigadd);
            Debug.Log("ecpm ____ecpm值：" + CenterManager.centerData.ecpm + "金猪倍率：" + AdControl.curEcpm.ratio_cqg +
                      "红包倍率：" + AdControl.curEcpm.ratio_cgtx + "削减值：" + CenterManager.centerData.redRate);
            pigNumTF.text = $"+{pigadd}";
            pigAdd.SetActive(true);
            PiggyBankData.Instance.UpdatePiggyBank(pigadd);
        }
        else
        {
            pigAdd.SetActive(false);
        }
        //根据概率获取现金进度  展示额外现金进度
        var startValue = RedWithdrawData.Instance.redData.voucherPro;
        var addValue = ConfigMgr.Instance.GetVoucherPro();
        var targetValue =  addValue + startValue;
        RedWithdrawData.Instance.UpdateVoucherPro(addValue);
        // When the gain is under 0.05, the bar starts 0.12 below the target so the fill is still
        // visible. For example, a start of 0.30 plus 0.02 gives a target of 0.32, and the bar is
        // shown from 0.20.
        if(addValue < 0.05f)
            startValue = targetValue - 0.12f;
        var durTime = 1;
        proImg.fillAmount = startValue;
        proImg2.fillAmount = startValue;
        proTF.text = $"{(startValue * 100).ToString("0.00")}%";
        // The animation waits 0.5 s after the page opens. AddTo disposes the timer with this
        // component.
        Observable.Timer(TimeSpan.FromSeconds(.5f))
            .Subscribe(_ =>
            {
                //先进度条走到本次进度
                proImg2.DOFillAmount(targetValue, durTime).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // The extra branch runs only when the config set an extra value. It treats the
                    // target as having passed full.
                    if (ConfigMgr.Instance.extraValue > 0)
                    {
                        exTF.text = $"额外+{ConfigMgr.Instance.extraValue * 100}%";
                        exTF.gameObject.SetActive(true);
                        //进度条归0
                        proImg.fillAmount = 0;
                        proImg2.fillAmount = 0;
                        // The leftover past full becomes the new fill. For example, a target of
                        // 1.15 refills to 0.15.
                        var p = targetValue - 1;
                        //进度条到达1
                        proImg2.DOFillAmount(p, durTime).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            tiImg.SetActive(true);
                        });
                        //数字转变为额外的数字
                        DOTween.To(value =>
                        {
                            proTF.text = ($"{(value * 100).ToString("0.00")}%");
                        }, 0, p, durTime);
                        //动画
                        par.SetActive(true);
                        // The particle flies along 50 points of a curve through the three anchors,
                        // then resets to the first one and triggers the "play" animation.
                        var ps = GetPath(listPoint[0].localPosition, listPoint[1].localPosition, listPoint[2].localPosition, 50);
                        par.transform.DOLocalPath(ps, 1).SetEase(Ease.InQuad).OnComplete(() =>
                        {
                            par.SetActive(false);
                            par.transform.localPosition = listPoint[0].localPosition;
                            li.gameObject.SetActive(true);
                            li.SetTrigger("play");
                        });
                    }
                });
                //数字改变
                DOTween.To(value =>
                {
                    // The label is capped at 100% while the bar overflows; the extra branch then
                    // counts the leftover up from 0.
                    if (value > 100) value = 100;
                    proTF.text = ($"{(value).ToString("0.00")}%");
                }, startValue * 100, targetValue * 100, durTime);
            }).AddTo(this);
    }

    //通用打开展示
    public void BaseOpenDeal()
    {
        // The progress box is shown only on the full path, because the normal path skips UpdateUI.
        if (!isGetNor) redBox.SetActive(true);
        state = RedState.Open;
        closeBt.gameObject.SetActive(false);
        one.SetActive(false);
        two.SetActive(true);
        AdControl.Instance.HideBanner();
        // Swaps the unopened panel for the collect panel and shows the message ad in place of the
        // banner.
        AdControl.Instance.showMessageAdWithDP();
    }
    //关闭红包窗口
    public void RedHide()
    {
        // Clearing isOpen lets the next request pass OpenPass. The pending action is dropped here
        // as well.
        isOpen = false;
        call = null;
        AdControl.Instance.HideBanner();
        AdControl.Instance.hideMessageAd();
        Hide();
    }

    /// <summary>
    /// 判断是否是连续红包
    /// </summary>
    /// <param name="r"></param>
    /// <returns></returns>
    public bool OpenPass(RedIn r)
    {
        //红包已打开时跳过；收益红包的索引已由 GoldRedDeal 推进
        return isOpen;
    }
}
