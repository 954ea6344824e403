/*
 * Holds shared gameplay state and actions. The state covers live equipment keyed by EquipType,
 * per-assistant employment flags and countdown tweens, and lists of waiting customers and
 * uncollected money. Plot actions unlock or plant vegetables against
 * MainPlayManager.playData.coin, and SelectVegPlot must store the target plot before PlantSeed
 * runs. The codex refresh methods copy lock state from vegDic into the customer and food
 * dictionaries and report counts to achievements. AutoSwitch drives assistant state changes with
 * DOTween timers that reschedule themselves until the assistant ends up locked without short
 * employment.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using DG.Tweening;
using System;

public class GameManager : CSingleton<GameManager>
{
    #region public

    /// <summary>
    /// PlantSeed, ExtendVegPlot and AllVegPlotSpeed cast entries to VegPlotScript, so plot keys
    /// must hold that type.
    /// </summary>
    public Dictionary<EquipType, EquipBase> equipDic = new Dictionary<EquipType, EquipBase>();

    /// <summary>
    /// Keyed by assistant id. AutoSwitch reads it with the indexer for locked assistants, so an
    /// entry must exist for any locked assistant passed in.
    /// </summary>
    public Dictionary<int, bool> assistShortEmploy = new Dictionary<int, bool>();
    /// <summary>
    /// Holds at most one countdown per assistant id. AutoSwitch kills the previous tween before
    /// storing a new one.
    /// </summary>
    public Dictionary<int, DG.Tweening.Tweener> assistCDTween = new Dictionary<int, Tweener>();


    public Dictionary<string, VegData> takenOutVegDic = new Dictionary<string, VegData>();
    #endregion

    public bool cg;
    public bool isSeeAd;
    private EquipType selectedVegPlotType;
    public PageType pageType;
    public bool canRed = true;
    /// <summary>
    /// 是否在广告中切换后台
    /// </summary>
    public bool isAd;

    public bool isGui;
    

    public void Init()
    {
  
    }


    public void CanRedDeal()
    {
        // Only sets canRed back to true, once, after 60 seconds. The false state must come from
        // the caller.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(()=> {
            canRed = true;
        }, 60f, 1, false,PETimeUnity.Second);
    }
    

    #region 等待吃饭的顾客
    public List<Customer> waitEatCus=new List<Customer>();
    #endregion

    #region 金币堆
    public List<MoneyBtn> waitGetMon = new List<MoneyBtn>();
    #endregion

    #region 顾客创建概率
    /// <summary>
    /// Draws getNum distinct integers from the inclusive range min..max by removing each pick from
    /// a pool. For example, getNum 2, min 1 and max 4 builds [1,2,3,4], and the picks might be 3
    /// then 1. A getNum above max−min+1 ends up indexing an empty pool, which throws.
    /// </summary>
    public List<int> GetListByNum(int getNum,int min,int max)
    {
        List<int> temp = new List<int>();
        List<int> otherList = new List<int>();
        for (int i = min; i <= max; i++)
        {
            otherList.Add(i);
        }

        for (int i = 0; i < getNum; i++)
        {
            int index = UnityEngine.Random.Range(0, otherList.Count);
            temp.Add(otherList[index]);
            otherList.RemoveAt(index);

        }
       
        return temp;
    }

    public bool MeetPer(float per,float maxPre)
    {
        // The float overload of Random.Range includes both ends. The check therefore succeeds with
        // probability about per/maxPre: per 30 and maxPre 100 passes roughly 30% of the time, and
        // per ≥ maxPre always passes.
        float r= UnityEngine.Random.Range(0, maxPre);
        return per >= r;
    }
    #endregion

    #region 震动
    public void vibrateShort(Action success = null, Action fail = null, Action complete = null)
    {
        // Vibration happens only when the Shake setting is on.
        if (!SettingsCtro.settingsData.Shake)
        {
            return;
        }
        Util.Singleton<AdControl>.Instance.vibrate();
    }
    #endregion

    #region 菜地接口

    public void SelectVegPlot(EquipType vegPlotType)
    {
        // PlantSeed indexes equipDic with this stored type, so this call must come first.
        selectedVegPlotType = vegPlotType;
    }   

    /// <summary>
    /// 菜地开始种植
    /// </summary>
    public void PlantSeed(VegData data)
    {
        EasyExcelGenerated.VegConfig vegConfig = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(data.vegId);

        // A locked plot is unlocked for LockCondition coins and the method returns without
        // planting. An unlocked plot plants for PlantCost coins. Either way, too few coins shows a
        // tip and the low-money popup and changes nothing.
        if (data.isLock)
        {
            //菜地没有解锁-》解锁

            if (MainPlayManager.playData.coin >= vegConfig.LockCondition)
            {
                CSingleton<AudioManager>.Instance.Play(Const.Pay_Success);
                Util.Singleton<AdControl>.Instance.UMDaySave("crop_unlock", vegConfig.Id ?? "");
                data.isLock = false;

                // Coins are spent by adding a negative gold reward.
                CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -vegConfig.LockCondition));
                UIManager.Instance.GetBase<VegSeedPage>().UpdateUI();
                CSingleton<MainPlayManager>.Instance.VegChangeData();
                
                if(MonoSingleton<UIGuidePanel>.Instance.curWeak==WeakType.Share)
                {
                    //引导菜地+1
                    UIManager.Instance.GetBase<ShearRedPage>().tuGide = true;
                }

                //红点
                if (!MainPlayManager.playData.unLockVegList.Contains(vegConfig.Id))
                {
                    // The list check makes the new-vegetable red dot appear only the first time a
                    // vegetable id is added, whether by unlocking or by planting.
                    MainPlayManager.playData.unLockVegList.Add(vegConfig.Id);
                    UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.NewVeg, new VegData(vegConfig.Id));
                }
                MainPlayManager.SavePlayData();
               UIManager.Instance.GetBase<EquipPage>().RefreshPage();
               return;
            }
            else
            {
                TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(vegConfig.LockCondition));
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                return;
            }
        }

        if (MainPlayManager.playData.coin >= vegConfig.PlantCost)
        {
            CSingleton<AudioManager>.Instance.Play(Const.Pay_Success);
            CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -vegConfig.PlantCost));
            ((VegPlotScript)equipDic[selectedVegPlotType]).PlantCallback(vegConfig);
            
            UIManager.Instance.GetBase<VegSeedPage>().Hide();

            //红点
            if (!MainPlayManager.playData.unLockVegList.Contains(vegConfig.Id))
            {
                MainPlayManager.playData.unLockVegList.Add(vegConfig.Id);
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.NewVeg, new VegData(vegConfig.Id));
            }

            //种植农田+1
            foreach (var item in MainPlayManager.playData.shearDic)
            {
                // Each share-red entry tied to this vegetable gains one plant, capped at its
                // configured PlantNum. For example, with PlantNum 3, num goes 2→3 and then stays
                // at 3.
                if(item.Value.vegId == data.vegId)
                {
                    var config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.ShearRedConfig>(item.Value.id);
                    if (config.PlantNum > item.Value.num)
                    {
                        item.Value.num++;
                    }                    
                }
            }

            MainPlayManager.SavePlayData();
            UIManager.Instance.GetBase<EquipPage>().RefreshPage();
            UIManager.Instance.GetBase<ShearRedPage>().CheckShow(vegConfig.Id);
            return;
        }

        TipScript.mThis.ShowTip("金钱不足 需要金币： " + Helper.ConvertMoney(vegConfig.PlantCost));
        UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
    }

    /// <summary>
    /// 菜地开始扩建
    /// </summary>
    public void ExtendVegPlot(EquipType type)
    {
        ((VegPlotScript)equipDic[type]).ExtendCallback();
    }

    /// <summary>
    /// 点击稻草人，打开加速提示
    /// </summary>
    public void OnScarecrowBtnClick()
    {
        UIManager.Instance.GetBase<TipsPopUp>().OpenSpeedUPTips();
    }

    /// <summary>
    /// 所有种田的菜地加速
    /// </summary>
    public void AllVegPlotSpeed()
    {
        foreach (var item in equipDic)
        {
            // Plots are picked by their enum name containing "Veg", and only those whose IsGrowUp
            // is true get sped up.
            if (item.Key.ToString().Contains("Veg") && ((VegPlotScript)item.Value).IsGrowUp)
            {
                ((VegPlotScript)item.Value).SpeedCallback();
            }
        }
    }

    /// <summary>
    /// 刷新图鉴数据
    /// </summary>
    public void RefreshCustomerDic()
    {
        List<EasyExcelGenerated.CustomerConfig> configList= CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.CustomerConfig>();
        int num = 0;
        for (int i = 0; i < configList.Count; i++)
        {
            // Customers with IsNor equal to 1 are skipped. Every other customer copies the lock
            // state of its VegId and is counted when unlocked. Both dictionaries are indexed
            // directly, so every config id must already be present.
            if(configList[i].IsNor!=1)
            {
                MainPlayManager.playData.customerDic[configList[i].Id].isLock = MainPlayManager.playData.vegDic[configList[i].VegId].isLock;
                if (!MainPlayManager.playData.customerDic[configList[i].Id].isLock)
                {
                    num++;
                }
            }                       
        }
        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.GuestsClassCount, num, false);
        MainPlayManager.SavePlayData();
    }

    /// <summary>
    /// 刷新图鉴数据
    /// </summary>
    public void RefreshVegDic()
    {
        List<EasyExcelGenerated.VegConfig> vegConfig= CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.VegConfig>();
        int num = 0;
        for (int i = 0; i < vegConfig.Count; i++)
        {
            // Counts unlocked vegetables for the achievement. Unlike the other two refresh
            // methods, this one does not save.
            if (!MainPlayManager.playData.vegDic[vegConfig[i].Id].isLock)
            {
                num++;
            }
        }
        CSingleton<DayTaskAchiCtro>.Instance.AddAchiSave(AchiType.VegClassCount, num, false);
    }

    /// <summary>
    /// 刷新菜谱数据
    /// </summary>
    public void RefreshFoodDic()
    {
        List<EasyExcelGenerated.FoodConfig> foodConfig = CSingleton<StaticData>.Instance.GetInfoList<EasyExcelGenerated.FoodConfig>();
        for (int i = 0; i < foodConfig.Count; i++)
        {
            // Each recipe's lock state mirrors the vegetable it is made from.
            MainPlayManager.playData.foodDic[foodConfig[i].Id].isLock = MainPlayManager.playData.vegDic[foodConfig[i].VegId].isLock;
        }

        MainPlayManager.SavePlayData();
    }


    #endregion

    #region 切换小猪没有状态

    public void AutoSwitch(AssistData data)
    {
         // Continues only for an unlocked assistant whose id is not 1, or for a locked one marked
         // in assistShortEmploy. Every other case returns without scheduling.
         if (!data.isLock && data.id == 1)
        {
            return;
        }

        if (data.isLock&&!assistShortEmploy[data.id])
        {
            return;
        }

        long goalTime = Helper.GetTimestampByTimeDate(data.nextStateTime);
        long nowTime = Helper.GetNowTimestamp();

        // The timestamp difference is used directly as the tween duration.
        long num=goalTime - nowTime;

        if (assistCDTween.ContainsKey(data.id) && assistCDTween[data.id] != null)
        {
            assistCDTween[data.id].Kill();
        }

        if (num > 0)
        {
            long residueTime = num;
            // The tween only counts residueTime down to zero. The real work is in OnComplete:
            // switch state, save, and recurse so the next state gets its own timer.
            assistCDTween[data.id] = DOTween.To(() => residueTime, value => residueTime = value, 0L, num).SetEase(Ease.Linear).OnComplete(() => {
                data.SwitchState();
                MainPlayManager.SavePlayData();
                if (!data.isLock)
                {
                    AutoSwitch(data);
                    EventSystem.Broadcast((int)EventId.RefreshEquipPageByType, EquipPageType.AssistType);
                }
                else
                {
                    // A switch that leaves the assistant locked clears the short-employment flag
                    // and workState, and also hides XiaoPiCtro for id 1. The recursive call then
                    // stops at the second guard, which ends the chain.
                    assistShortEmploy[data.id] = false;
                    data.workState = false;
                    if(data.id == 1)
                    {
                        MonoSingleton<XiaoPiCtro>.Instance.Hide();
                    }
                    AutoSwitch(data);
                }                
            });
        }
        else
        {
            // If nextStateTime has already passed, the state switches at once. Recursion continues
            // immediately for as long as each new nextStateTime is also in the past.
            data.SwitchState();
            MainPlayManager.SavePlayData();
            AutoSwitch(data);
            EventSystem.Broadcast((int)EventId.RefreshEquipPageByType, EquipPageType.AssistType);
        }
            
    }
    #endregion

}
