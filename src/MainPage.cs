/*
 * Runs the main game screen. Awake wires each button to a click sound and a page, and subscribes
 * the star, gold and red counters to game events. Show then runs a fixed sequence. It first seeds
 * or restores equipment, plot, assistant, vegetable, food and customer data in the static
 * MainPlayManager.playData and the GameManager singleton, applies the daily reset, and builds the
 * page. It then fills the counter labels, shows the guide, loads profile details and starts a
 * once-per-second online timer. RunNumber animates counter changes, and StarRedDeal and
 * GoldRedDeal advance reward thresholds and open the red-packet page.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;
using EasyExcelGenerated;
using UnityEngine.Events;
using System.Linq;
using Util;
public class MainPage : UIBase
{
    public Button signInBtn;
    public Button clockInBtn;
    public Button dayTaskAchiBtn;
    public Button playDiglettBtn;
    public Button flyCutterBtn;
    public Button playerInfoBtn;
    public Button eventTestBtn;
    public Button equipBt;
    public Button customerBtn;
    public Button pigBt;
    public Button tiBt;
    public Button addMonBt;
    public VegPlot vegPlot;
    /// <summary>
    /// Gold is formatted through Helper.ConvertMoney; red, star and pig values are shown as plain
    /// numbers.
    /// </summary>
    public Text redTF, withdrawRedTF, goldTF, starTF,pigTF;
    /// <summary>
    /// RunNumber pulses these boxes when their counters change.
    /// </summary>
    public Transform redBox,goldBox, starBox,pigBox;
    public GameObject funBox;
    public DogScript dog;
    public Transform topBox;
    public GameObject tiObj;

    /// <summary>
    /// Set after the first equip-button click during the guide. Later guide clicks then do nothing.
    /// Nothing in this class sets it back to false.
    /// </summary>
    bool isClick;
    /// <summary>
    /// Each tween is non-null only while its box is in the grow phase of a pulse. This keeps a
    /// second pulse from starting on top of the first.
    /// </summary>
    Tween goldTween, redTween, starTween, pigTween;
    public Image touImg;

    private void Awake()
    {
        // Every button below plays the click sound first and then opens its page.
        signInBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<UISignInPage>();
        });
        clockInBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();

            UIManager.Instance.Show<ClockInPage>();
        });
        dayTaskAchiBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();

            UIManager.Instance.Show<DayTaskAchiPage>();
        });
        playDiglettBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();

            UIManager.Instance.Show<UISmallGameTwo>();
        });
        flyCutterBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();

            UIManager.Instance.Show<UISmallGameOne>();
        });
        playerInfoBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();

            UIManager.Instance.Show<PlayerInfoPage>();
        });
        addMonBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // Instead of showing a page, this opens the money-shortage tips on the TipsPopUp
            // instance, passing true.
            UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
        });
        pigBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<PigMoneyUI>();
        });
        tiBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<WithdrawUI>();
        });
        eventTestBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<EventTest>();
        });
        equipBt.onClick.AddListener(()=>{
            CSingleton<AudioManager>.Instance.BtClick();

            // While the guide is unfinished, the first click moves EquipPage to the EquipType item
            // with id "57" and advances the guide panel. Any later click does nothing until the
            // guide is done. After the guide, the button simply opens EquipPage.
            if (!GuideCtro.guideData.isGuided)
            {
                if (!isClick)
                {
                    UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.EquipType, "" + 57);
                    MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();

                    isClick = true;
                }
            }
            else
            {
                UIManager.Instance.Show<EquipPage>();
            }
        });
        customerBtn.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            UIManager.Instance.Show<CustomPage>();
        });

        // starAdd and goldAdd run the full red-point checks. redAdd only rewrites the red label
        // from saved data, with no animation.
        EventSystem.Register(EventID.starAdd, UpdateStar);
        EventSystem.Register(EventID.goldAdd, UpdateGlod);

        EventSystem.Register(EventID.redAdd, (o) =>
        {
            redTF.text = "" + MainPlayManager.playData.redNum;
        });

        new GameObject("kk");
 


    }
    public override void Show()
    {
        base.Show();
        // InitData runs first because it fills GameManager.equipDic and the playData dictionaries.
        // The scene objects and the later steps work from those.
        InitData();
        ResetData();
        UpdateRedPoint();
        InitPage();
        UpdateMyPage();
        // The labels jump straight to their saved values here. Animated changes go through
        // RunNumber.
        redTF.text = "" + MainPlayManager.playData.redNum;
        starTF.text ="" +MainPlayManager.playData.starNum;
        goldTF.text = "" + Helper.ConvertMoney(MainPlayManager.playData.coin);
        pigTF.text = "" + PiggyBankData.Instance.pigData.deposit;
        // The withdraw object is visible only while voucher is above zero. RunNumber checks this
        // again after each red change.
        tiObj.SetActive(RedWithdrawData.Instance.redData.voucher>0);

        ShowGuide();
        MonoSingleton<VFCtro>.Instance.ShowMian(true);
        MonoSingleton<GridManager>.Instance.StartFood();
        UpdateMes();
        // Restarts the online-time counter on each Show.
        StartOneSce();
        CSingleton<RunLightCtro>.Instance.InitData();
        RunLightCtro.mainOrder.InitData();
        SolicitCtro.mThis.Init();
        VegSellScript.mThis.Init();
        CSingleton<MainPlayManager>.Instance.VegChangeData();
        if (MainGame.m_this.isFir)
        {
            AdControl.Instance.UMKeySave("FirstEnterLoadingsuccess", "");
        }

        // Both ad calls run on every Show. The first-entry report is sent only when MainGame's
        // isFir is set.
        AdControl.Instance.isFir();
        AndroidHelper.mThis.desGetEcpm();
    }
    public void StartOneSce()
    {
        // Cancelling first means repeated Show calls leave one repeating timer, not several. The
        // first tick comes after 1 s, then one every second.
        CancelInvoke("OneSceondDeal");
        InvokeRepeating("OneSceondDeal", 1, 1);
    }
    public void OneSceondDeal()
    {
        // CancelInvoke only stops future ticks, so the current tick still counts and saves. For
        // example, with duration 60 and onlineTimes 60, the timer is cancelled but onlineTimes
        // still becomes 61. OnLineConfig needs an entry at index getOnlineGrade, including grade
        // 4.
        if (SignInCtro.signInData.getOnlineGrade == 4)
        {
            CancelInvoke("OneSceondDeal");
        }
        if (CSingleton<StaticData>.Instance.GetInfoList<OnLineConfig>()[SignInCtro.signInData.getOnlineGrade].duration <= SignInCtro.signInData.onlineTimes)
        {
            CancelInvoke("OneSceondDeal");
        }
        SignInCtro.signInData.onlineTimes++;
        SignInCtro.Save();
    }
    public void InitData()
    {
       
        // Rebuilt on every Show from the scene's InitEquip list, keyed by equipType.
        // Dictionary.Add throws if two scene objects share a type.
        CSingleton<GameManager>.Instance.equipDic.Clear();
        for (int i = 0; i < MonoSingleton<InitEquip>.Instance.equips.Count; i++)
        {
            CSingleton<GameManager>.Instance.equipDic.Add(MonoSingleton<InitEquip>.Instance.equips[i].equipType, MonoSingleton<InitEquip>.Instance.equips[i]);
        }
       int plotIndex=1;
        // The seeding branch runs only when both saved dictionaries are empty. Otherwise the
        // restore branch runs, and it expects a saved entry for each configured type that has a
        // scene object.
        if (MainPlayManager.playData.equipDic.Count == 0 && MainPlayManager.playData.plotDic.Count == 0)
        {
            List<InitConfig> configs = CSingleton<StaticData>.Instance.GetInfoList<InitConfig>();
            for (int i = 0; i < configs.Count; i++)
            {
                // Config rows whose type has no scene object are skipped entirely, including their
                // buy lists.
                if (CSingleton<GameManager>.Instance.equipDic.ContainsKey((EquipType)configs[i].EquipType))
                {
                    // The enum name picks the handler. Names containing "Veg" are plots, "Table"
                    // are desks, and everything else is a plain equipment item. The cast has to
                    // match the scene script.
                    if (((EquipType)configs[i].EquipType).ToString().Contains("Veg"))
                    {
                        // A row with EquipId 0 builds plot data and buy entries all flagged true.
                        if (configs[i].EquipId == 0)
                        {
                            VegPlotData plotData = new VegPlotData((EquipType)configs[i].EquipType, true);
                            MainPlayManager.playData.plotDic.Add((EquipType)configs[i].EquipType, plotData);
                            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(plotData);

                            List<EquipBaseData> datas = new List<EquipBaseData>();
                            // equipTypeDic must hold an entry for this type's int value. A missing
                            // key throws.
                            List<EquipConfig> equipConfigs = CSingleton<StaticData>.Instance.equipTypeDic[configs[i].EquipType];
                            for (int j = 0; j < equipConfigs.Count; j++)
                            {
                                EquipBaseData data = new EquipBaseData((EquipType)configs[i].EquipType, true);
                                data.equipId = equipConfigs[j].Id;
                                datas.Add(data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)configs[i].EquipType, datas);
                        }
                        else
                        {
                            VegPlotData plotData = new VegPlotData((EquipType)configs[i].EquipType, false);
                            plotData.equipId = configs[i].EquipId;
                            MainPlayManager.playData.plotDic.Add((EquipType)configs[i].EquipType, plotData);
                            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(plotData);
                            // plotIndex starts at 1 and counts "Veg" entries in config order. Each
                            // veg entry with a nonzero id overwrites lockPlotIndex, so the last
                            // one wins. For example, if the second veg entry is the last with an
                            // id, plotIndex is 2 and lockPlotIndex becomes 3.
                            MainPlayManager.playData.lockPlotIndex = plotIndex+1; 
                            // Only the buy entry whose id equals the row's EquipId is flagged
                            // false. For example, config ids 101, 102 and 103 with EquipId 102
                            // give the flags true, false, true.
                            List<EquipBaseData> datas = new List<EquipBaseData>();
                            List<EquipConfig> equipConfigs = CSingleton<StaticData>.Instance.equipTypeDic[configs[i].EquipType];
                            for (int j = 0; j < equipConfigs.Count; j++)
                            {
                                EquipBaseData data;
                                if (equipConfigs[j].Id == configs[i].EquipId)
                                {
                                    data = new EquipBaseData((EquipType)configs[i].EquipType, false);
                                }
                                else
                                {
                                    data = new EquipBaseData((EquipType)configs[i].EquipType, true);
                                }
                                data.equipId = equipConfigs[j].Id;
                                datas.Add(data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)configs[i].EquipType, datas);
                        }
                        // This counts every seeded Veg row, whether or not it has an id, so
                        // lockPlotIndex follows the config order.
                        plotIndex++;
                    }
                    else
                    {
                        // Non-veg rows follow the same rule: with id 0, the data and all buy
                        // entries are flagged true.
                        if (configs[i].EquipId == 0)
                        {
                            EquipBaseData equipData = new EquipBaseData((EquipType)configs[i].EquipType, true);
                            MainPlayManager.playData.equipDic.Add((EquipType)configs[i].EquipType, equipData);
                            if (((EquipType)configs[i].EquipType).ToString().Contains("Table"))
                            {
                                ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(equipData);
                            }
                            else
                            {
                                ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(equipData, false);
                            }

                            List<EquipBaseData> datas = new List<EquipBaseData>();
                            List<EquipConfig> equipConfigs = CSingleton<StaticData>.Instance.equipTypeDic[configs[i].EquipType];
                            for (int j = 0; j < equipConfigs.Count; j++)
                            {
                                EquipBaseData data = new EquipBaseData((EquipType)configs[i].EquipType, true);
                                data.equipId = equipConfigs[j].Id;
                                datas.Add(data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)configs[i].EquipType, datas);
                        }
                        else
                        {


                            // With a nonzero id, the item stores that id and only the matching buy
                            // entry is flagged false, as with plots.
                            EquipBaseData equipData = new EquipBaseData((EquipType)configs[i].EquipType, false);
                            equipData.equipId = configs[i].EquipId;
                            MainPlayManager.playData.equipDic.Add((EquipType)configs[i].EquipType, equipData);
                            if (((EquipType)configs[i].EquipType).ToString().Contains("Table"))
                            {
                                ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(equipData);
                            }
                            else
                            {
                                ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(equipData, false);
                            }

                            List<EquipBaseData> datas = new List<EquipBaseData>();
                            List<EquipConfig> equipConfigs = CSingleton<StaticData>.Instance.equipTypeDic[configs[i].EquipType];
                            for (int j = 0; j < equipConfigs.Count; j++)
                            {
                                EquipBaseData data;
                                if (equipConfigs[j].Id == configs[i].EquipId)
                                {
                                    data = new EquipBaseData((EquipType)configs[i].EquipType, false);
                                }
                                else
                                {
                                    data = new EquipBaseData((EquipType)configs[i].EquipType, true);
                                }
                                data.equipId = equipConfigs[j].Id;
                                datas.Add(data);
                            }
                            MainPlayManager.playData.equipBuyDic.Add((EquipType)configs[i].EquipType, datas);
                        }
                    }


                }

            }
            List<AssistantConfig> assistantConfigs = CSingleton<StaticData>.Instance.GetInfoList<AssistantConfig>();
            for (int i = 0; i < assistantConfigs.Count; i++)
            {
                // The third argument is read back as isLock in the loop after this branch. So only
                // the first assistant in config order starts unlocked.
                AssistData asData = new AssistData(assistantConfigs[i].Id, 1, i == 0 ? false : true);
                MainPlayManager.playData.assistDic.Add(assistantConfigs[i].Id, asData);
            }
            if (MainPlayManager.playData.vegDic.Count == 0)
            {
                List<VegConfig> vegConfigs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
                for (int i = 0; i < vegConfigs.Count; i++)
                {
                    // Vegetables whose IsNor is 0 start locked, with an initial value of 0.
                    MainPlayManager.playData.vegDic.Add(vegConfigs[i].Id, new VegData(vegConfigs[i].Id,0, (vegConfigs[i].IsNor == 0)));
                }
            }

            // Each food and customer copies the lock state of its vegetable, so vegDic must hold
            // every VegId they name. foodDic has no empty check and is expected to be empty here.
            List<FoodConfig> foodConfigs = CSingleton<StaticData>.Instance.GetInfoList<FoodConfig>();
            for (int i = 0; i < foodConfigs.Count; i++)
            {
                FoodData foodData = new FoodData(foodConfigs[i].Id, 1, MainPlayManager.playData.vegDic[foodConfigs[i].VegId].isLock);
                MainPlayManager.playData.foodDic.Add(foodConfigs[i].Id, foodData);
            }
            if (MainPlayManager.playData.customerDic.Count==0)
            {
                List<CustomerConfig> customers = CSingleton<StaticData>.Instance.GetInfoList<CustomerConfig>();
                for (int i = 0; i < customers.Count; i++)
                {
                    MainPlayManager.playData.customerDic.Add(customers[i].Id, new CustomerData(customers[i].Id, MainPlayManager.playData.vegDic[customers[i].VegId].isLock));
                }
            }

            // Everything seeded above is written in one save.
            MainPlayManager.SavePlayData();
        }
        else
        {

            // Restore branch: uses the same filtering and name dispatch as seeding, but hands each
            // scene script its saved data.
            List<InitConfig> configs = CSingleton<StaticData>.Instance.GetInfoList<InitConfig>();
            for (int i = 0; i < configs.Count; i++)
            {
                if (CSingleton<GameManager>.Instance.equipDic.ContainsKey((EquipType)configs[i].EquipType))
                {
                    if (((EquipType)configs[i].EquipType).ToString().Contains("Veg"))
                    {
                        ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(MainPlayManager.playData.plotDic[(EquipType)configs[i].EquipType]);
                    }
                    else
                    {
                        if (((EquipType)configs[i].EquipType).ToString().Contains("Table"))
                        {
                            ((DeskItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(MainPlayManager.playData.equipDic[(EquipType)configs[i].EquipType]);
                        }
                        else
                        {
                            ((EquipItemScript)CSingleton<GameManager>.Instance.equipDic[(EquipType)configs[i].EquipType]).Init(MainPlayManager.playData.equipDic[(EquipType)configs[i].EquipType], false);
                        }

                    }
                }
            }
        }
        // This runtime dictionary lives on GameManager and is filled once per instance, with each
        // vegetable at 0 and flagged true.
        if (CSingleton<GameManager>.Instance.takenOutVegDic.Count == 0)
        {
            List<VegConfig> vegConfigs = CSingleton<StaticData>.Instance.GetInfoList<VegConfig>();
            for (int i = 0; i < vegConfigs.Count; i++)
            {
                CSingleton<GameManager>.Instance.takenOutVegDic.Add(vegConfigs[i].Id, new VegData(vegConfigs[i].Id,0, true));
            }
        }
        List<AssistantConfig> assistConfigs = CSingleton<StaticData>.Instance.GetInfoList<AssistantConfig>();
        for (int i = 0; i < assistConfigs.Count; i++)
        {
            // On every Show, each assistant's short-employ flag is cleared. AutoSwitch then runs
            // for each unlocked one. assistDic must contain every configured Id.
            CSingleton<GameManager>.Instance.assistShortEmploy[assistConfigs[i].Id] = false;
            if (!MainPlayManager.playData.assistDic[assistConfigs[i].Id].isLock)
            {
                CSingleton<GameManager>.Instance.AutoSwitch(MainPlayManager.playData.assistDic[assistConfigs[i].Id]);
            }

        }


        if (MainPlayManager.playData.shearDic.Count==0)
        {
            List<ShearRedConfig> datas = CSingleton<StaticData>.Instance.GetInfoList<ShearRedConfig>();
            for (int i = 0; i <datas.Count; i++)
            {
                // The ContainsKey check means a duplicate Id in ShearRedConfig is added only once.
                if (!MainPlayManager.playData.shearDic.ContainsKey(datas[i].Id))
                {
                    MainPlayManager.playData.shearDic.Add(datas[i].Id, new ShearData(datas[i].Id));

                }

            }
        }
       

    }
    public void ResetData()
    {
        // Daily counters are reset when the stored date is more than 200 days away from the next
        // day, or is not the same day as the game clock. Both branches do the same work: water
        // charges go back to 20, the sign-in, clock-in, task and profile controllers refresh, today's
        // pig money becomes yesterday's, the video count is cleared, login count goes up, and the
        // stored date moves to now.
        if (TimeExtension.ForTimeToNextDay(CenterManager.centerData.inGameDate).Days >200)

        {
            MainPlayManager.playData.waterTimes =  20;
            CSingleton<SignInCtro>.Instance.RefreshData();
            CSingleton<ClockInCtro>.Instance.RefreshData();
            CSingleton<DayTaskAchiCtro>.Instance.RefreshDayTaskProgress();
            CSingleton<PlayerInfoCtro>.Instance.RefreshData();
            PigMoneyData.instance.DayUpdate();
            CenterManager.centerData.inGameDate = GameClock.GetGameTime;
            CenterManager.centerData.vedioNum = 0;
            CenterManager.centerData.loginTimes++;
            CenterManager.SavePlayData();
        }
        else if (!TimeExtension.IsSameDay(GameClock.GetGameTime, CenterManager.centerData.inGameDate))
        {
            MainPlayManager.playData.waterTimes =  20;
            CSingleton<SignInCtro>.Instance.RefreshData();
            CSingleton<ClockInCtro>.Instance.RefreshData();
            CSingleton<DayTaskAchiCtro>.Instance.RefreshDayTaskProgress();
            CSingleton<PlayerInfoCtro>.Instance.RefreshData();
            PigMoneyData.instance.DayUpdate();
            CenterManager.centerData.inGameDate = GameClock.GetGameTime;
            CenterManager.centerData.vedioNum = 0;
            CenterManager.centerData.loginTimes++;
            CenterManager.SavePlayData();
        }


    }
    public void UpdateRedPoint()
    {

    }    

    public void InitPage()
    {
        // Sets up the plot view, XiaoPiCtro, the main task page and the task list, in that order.
        vegPlot.InitPage();
        MonoSingleton<XiaoPiCtro>.Instance.InitPage();
        MainTaskPage.mThis.Show();
        CSingleton<TaskCtro>.Instance.ShowTask();
    }

    /// <summary>
    /// Refreshes every red point, then checks both the star and the gold thresholds. The parameter
    /// is ignored so the method fits the event-handler signature.
    /// </summary>
    public void UpdateMyPage(object o=null)
    {
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();
        StarRedDeal();
        GoldRedDeal();
    }
    /// <summary>
    /// Registered for starAdd. It checks only the star threshold.
    /// </summary>
    public void UpdateStar(object o=null)
    { 
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();

        StarRedDeal();
    }
    /// <summary>
    /// Registered for goldAdd. It checks only the gold threshold.
    /// </summary>
    public void UpdateGlod(object o = null)
    {
        MonoSingleton<MainRedPointManager>.Instance.AllRefresh();
        GoldRedDeal();
    }
    /// <summary>
    /// Tweens the label from start to end over 0.5 s. Gold is formatted with ConvertMoney on each
    /// update, and the other counters are truncated to int, so red going from 10 to 15 shows 10, 11
    /// … 15. The text tweens are not guarded, so overlapping calls run side by side. A type not
    /// listed here does nothing.
    /// </summary>
    public void RunNumber(RewType t,float start ,float end)
    {
        if (t==RewType.Gold)
        {

          
           DOTween.To(value =>{ goldTF.text = "" + Helper.ConvertMoney(value); }, start, end, 0.5f);
            if (goldTween == null)
            {
                // The box grows to 1.1 over 0.3 s and shrinks back over 0.3 s. goldTween is cleared
                // once the grow finishes, so a pulse only starts if none is growing.
                goldTween = goldBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() =>{ goldBox.DOScale(new Vector3(1, 1, 1), 0.3f); goldTween = null; });
            }

        }
        else if (t==RewType.Red)
        {
            DOTween.To(value => { redTF.text = "" + (int)value; }, start, end, 0.5f);
            if (redTween == null)
            {
                // Red, star and pig pulse the same way as gold: grow to 1.1, shrink back, and
                // clear the tween field when the grow ends.
                redTween = redBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() => { redBox.DOScale(new Vector3(1, 1, 1), 0.3f); redTween = null; });
            }
            // Shows or hides the withdraw object after each red change, based on the voucher
            // count.
            tiObj.SetActive(RedWithdrawData.Instance.redData.voucher > 0);

        }
        else if (t==RewType.Star)
        {
            DOTween.To(value => { starTF.text = "" + (int)value; }, start, end, 0.5f);
            if (starTween == null)
            {
                starTween = starBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() => { starBox.DOScale(new Vector3(1, 1, 1), 0.3f); starTween = null; });
            }
        }
        else if (t == RewType.Pig)
        {
            DOTween.To(value => { pigTF.text = "" + (int)value; }, start, end, 0.5f);
            if (pigTween == null)
            {
                pigTween = pigBox.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.3f).OnComplete(() => { pigBox.DOScale(new Vector3(1, 1, 1), 0.3f); pigTween = null; });
            }
        }
    }

    /// <summary>
    /// 星星红点处理
    /// </summary>
    public void StarRedDeal()
    {
        // A null config means starIndex is past the last threshold, so nothing happens. Only
        // strictly more stars than StarNum counts. Each call advances at most one step: with
        // thresholds of 10 then 30 and 50 stars, the first call passes 10 and opens RedPage once,
        // and the next star event passes 30.
        if (CSingleton<StaticData>.Instance.GetInfo<StarRedConfig>(MainPlayManager.playData.starIndex) != null)
        {
            if (MainPlayManager.playData.starNum > CSingleton<StaticData>.Instance.GetInfo<StarRedConfig>(MainPlayManager.playData.starIndex).StarNum)
            {
                MainPlayManager.playData.starIndex++;
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Star);
            }
        }
    }
    /// <summary>
    /// 金币红点处理
    /// </summary>
    public void GoldRedDeal()
    {
        // Same single-step rule as for stars, using coin against GoldNum and the gold index.
        if (CSingleton<StaticData>.Instance.GetInfo<GoldRedConfig>(MainPlayManager.playData.goldIndex) != null)
        {
            if (MainPlayManager.playData.coin > CSingleton<StaticData>.Instance.GetInfo<GoldRedConfig>(MainPlayManager.playData.goldIndex).GoldNum)
            {
                MainPlayManager.playData.goldIndex++;
                MainPlayManager.SavePlayData();
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.Gold);
            }
        }
    }
    /// <summary>
    /// 展示新手引导
    /// </summary>
    public void ShowGuide()
    {
        // Until the guide is finished, the function box and the dog are hidden and the main order
        // panel is moved to (18, 250). Nothing in this class undoes this. The guide panel's
        // ShowGuide and InitWeak run either way.
        if (!GuideCtro.guideData.isGuided)
        {
            funBox.SetActive(false);

            dog.gameObject.SetActive(false);

            RunLightCtro.mainOrder.transform.GetRectTransform().anchoredPosition = new Vector2(18, 250);
        }
        MonoSingleton<UIGuidePanel>.Instance.ShowGuide();
        MonoSingleton<UIGuidePanel>.Instance.InitWeak();
    }



    public void UpdateMes()
    {
        // Non-null values are copied into PlayerInfoPage. The icon also goes to this page's
        // touImg. These subscriptions are made before the values are set below, so the saved
        // profile reaches the labels.
        WeChatContral.Instance.name.Subscribe(t=> { if (t != null) { UIManager.Instance.GetBase<PlayerInfoPage>().nameTF.text = t; } });
        WeChatContral.Instance.icon.Subscribe(t => { if (t != null) { UIManager.Instance.GetBase<PlayerInfoPage>().touImg.sprite = t; touImg.sprite = t; } }); 
        WeChatContral.Instance.useId.Subscribe(t => { if (t != null) { UIManager.Instance.GetBase<PlayerInfoPage>().idTF.text = t; } });


        // Runs only when a saved name exists. It pushes the saved name, icon and user id into the
        // reactive values, which fires the subscriptions above.
        if (LoadCtro.loadData.name!="")
        {
            WeChatContral.Instance.name.Value=LoadCtro.loadData.name;
            WeChatContral.Instance.icon.Value = LoadCtro.loadData.icon;
            WeChatContral.Instance.useId.Value = LoadCtro.loadData.userId;
        }
    }
}
