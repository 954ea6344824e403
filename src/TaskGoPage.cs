/*
 * Shows one main task from a TaskConfig: its description, progress text, reward icon and amount,
 * and whether it can be claimed. DealData works out canGet for each task type from saved counters,
 * levels or lock states, and runs again on the ReFInitTaskPage event. The get button pays the
 * reward only when canGet is true. The go button, hidden once the task is claimable, routes the
 * player to the screen or guide step for that task type. GoDeal runs the same routing at once
 * after logging the task id. InitData or GoDeal must set config before any button or event uses
 * it.
 */
using System.Collections.Generic;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class TaskGoPage : UIBase
{
    public Button closeBt;
    public Button getBt;
    public Button goBt;
    public Text nameTF;
    public Text monTF;
    public Text desTF;
    public Text proTF;
    public Image costImg;

    /// <summary>
    /// Set only by DealData; the get button ignores clicks while it is false.
    /// </summary>
    private bool canGet = false;

    /// <summary>
    /// The current task; every handler reads it, so InitData or GoDeal must set it first.
    /// </summary>
    public EasyExcelGenerated.TaskConfig config;
    void Start()
    {
        // The event argument is ignored; the page refreshes from config.
        EventSystem.Register(EventEnum.ReFInitTaskPage, DealData);
        closeBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            Hide();
        });
        getBt.onClick.AddListener(() =>
        {
            if (!canGet) return;
            CSingleton<AudioManager>.Instance.BtClick();
            // TaskCtro is told to move to the next task before the reward is added; the amount
            // still comes from this page's config.
            CSingleton<TaskCtro>.Instance.NextTaskNum();
            // RewType 1 pays gold; any other value pays RewType.Red.
            if (config.RewType == 1)
            {
                CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, config.GetRew));
            }
            else
            {
                CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Red, config.GetRew));
            }
            MainPlayManager.SavePlayData();
            Hide();
        });
        goBt.onClick.AddListener(() =>
       {
           CSingleton<AudioManager>.Instance.BtClick();
           // Same routing as GoDeal, and the page hides after every case. Types without a case,
           // such as Mon and Stole, only hide the page.
           TaskType type = (TaskType)config.TaskType;
           switch (type)
           {
               case TaskType.OnePropa:
                   UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
                    break;
               case TaskType.Propa:
               case TaskType.Peo:
                   // Guide redirection happens only after the first guide is done; before that
                   // this case does nothing.
                   if(GuideCtro.guideData.isGuided)
                   {
                       MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.MainTask;
                       MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                   }
                   break;
               case TaskType.UpEquip:
                   // TaskPars holds the equipment id; the matching bought entry in that equipment
                   // type's list opens the lock tip.
                   EasyExcelGenerated.EquipConfig ec = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(config.TaskPars);
                   List<EquipBaseData> eqList = MainPlayManager.playData.equipBuyDic[(EquipType)ec.EquipType];
                   for (int i = 0; i < eqList.Count; i++)
                   {
                       // Only the first match is used; the break leaves the loop, not the switch.
                       // If no entry matches, nothing opens.
                       if (eqList[i].equipId == ec.Id)
                       {
                           if(GuideCtro.guideData.isGuided)
                           {
                               MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.UnLockEqu;
                               MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                           }
                           UIManager.Instance.GetBase<LockTipPage>().InitData(eqList[i]);
                           break;
                       }
                   }
                   break;
               case TaskType.UpFood:
                   // TaskPars is passed as a string key so the equipment page can point at that
                   // item.
                   UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars.ToString());
                   break;
               case TaskType.UpVeg:
                    if(GuideCtro.guideData.isGuided)
                    {
                        MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.UpVeg;
                        MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                    }
                   UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars.ToString());
                   break;
               case TaskType.UpAssist:
                   UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.AssistType, config.TaskPars.ToString());
                   break;
               case TaskType.GetVeg:
                  if(GuideCtro.guideData.isGuided)
                  {
                      MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.MainPlant;
                      MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                  }
                   break;
               case TaskType.ULFood:
                   // Opens the vegetable tab of the equipment page with TaskPars as the key.
                   UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars.ToString());
                   break;
               case TaskType.ULPeo:
                   // TaskPars is an int key into customerDic; a missing key throws.
                   UIManager.Instance.GetBase<CustomerDatailPage>().InitData(MainPlayManager.playData.customerDic[config.TaskPars]);
                   break;
               case TaskType.ULVeg:
                   // vegDic is keyed by string, so TaskPars is converted first.
                   UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[config.TaskPars.ToString()]);
                   break;
           }
           Hide();
       });
    }

    /// <summary>
    /// Sets the task and refreshes the view without routing.
    /// </summary>
    public void InitData(EasyExcelGenerated.TaskConfig c)
    {
        config = c;
        DealData();
    }

    /// <summary>
    /// Sets config, refreshes the view and logs the task id under main_task_go. It then routes as
    /// the go button does and hides.
    /// </summary>
    public void GoDeal(EasyExcelGenerated.TaskConfig c)
    {
        config = c;
        DealData();
        Util.Singleton<AdControl>.Instance.UMParsSave("main_task_go", config.TaskId.ToString());
        TaskType type = (TaskType)config.TaskType;
        switch (type)
        {
            case TaskType.OnePropa:
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips(true);
                break;
            case TaskType.Propa:
            case TaskType.Peo:
                if (GuideCtro.guideData.isGuided)
                {
                    MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.MainTask;
                    MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                }
                break;
            case TaskType.UpEquip:
                EasyExcelGenerated.EquipConfig ec = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(config.TaskPars);
                // The equipBuyDic lookup throws if the equipment type has no list.
                List<EquipBaseData> eqList = MainPlayManager.playData.equipBuyDic[(EquipType)ec.EquipType];
                for (int i = 0; i < eqList.Count; i++)
                {
                    if (eqList[i].equipId == ec.Id)
                    {
                        if (GuideCtro.guideData.isGuided)
                        {
                            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.UnLockEqu;
                            MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                        }
                        UIManager.Instance.GetBase<LockTipPage>().InitData(eqList[i]);
                        break;
                    }
                }
                break;
            case TaskType.UpFood:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.FoodType, config.TaskPars.ToString());
                break;
            case TaskType.UpVeg:
                if (GuideCtro.guideData.isGuided)
                {
                    MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.UpVeg;
                    MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                }
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars.ToString());
                break;
            case TaskType.UpAssist:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.AssistType, config.TaskPars.ToString());
                break;
            case TaskType.GetVeg:
                if (GuideCtro.guideData.isGuided)
                {
                    MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.MainPlant;
                    MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
                }
                break;
            case TaskType.ULFood:
                UIManager.Instance.GetBase<EquipPage>().ItemLocaltion(EquipPageType.VegType, config.TaskPars.ToString());
                break;
            case TaskType.ULPeo:
                UIManager.Instance.GetBase<CustomerDatailPage>().InitData(MainPlayManager.playData.customerDic[config.TaskPars]);
                break;
            case TaskType.ULVeg:
                UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[config.TaskPars.ToString()]);
                break;
        }
        Hide();
    }

    /// <summary>
    /// Resets canGet, then each task type fills the description from TaskDes with its own arguments
    /// and sets the progress text and canGet. Types without a case keep the previous description
    /// and progress text, and stay unclaimable.
    /// </summary>
    public void DealData(object o=null)
    {
        // The amount shown comes from GetRew for every task type.
        monTF.text = "×" + config.GetRew;
        canGet = false;
        
        // The icon follows the same RewType rule as the payout.
        if (config.RewType == 1)
        {
            costImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_qian1");
        }
        else
        {
            costImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Common, "icon_hongbao1");
        }
        TaskType type = (TaskType)config.TaskType;
        switch (type)
        {
            case TaskType.OnePropa:
            case TaskType.Propa:
            case TaskType.Peo:
            case TaskType.Mon:
            case TaskType.Stole:
                // For counter types, progress is the saved counter for this task type against
                // ParsTime. Example: counter 7 with ParsTime 10 shows 7/10, and canGet is false.
                desTF.text = string.Format(config.TaskDes, config.ParsTime);
                proTF.text = "任务进度：" + TaskCtro.taskData.paraDic[(TaskType)config.TaskType]+"/"+ config.ParsTime;
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                break;
            case TaskType.UpEquip:
                // Unlock tasks show 1/1 once the target is unlocked and 0/1 before.
                EasyExcelGenerated.EquipConfig ec = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.EquipConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, ec.Name);
                canGet = !(Helper.GetDataByList((EquipType)ec.EquipType, ec.Id).isLock);
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
            case TaskType.UpFood:
                EasyExcelGenerated.FoodConfig fc = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(config.TaskPars.ToString());
                // For level tasks, TaskDes gets the item name as {0} and the target level as {1}.
                // canGet is true when the saved level reaches ParsTime; level 4 of 5 shows 4/5.
                desTF.text = string.Format(config.TaskDes, fc.Name, config.ParsTime);
                canGet = MainPlayManager.playData.foodDic[config.TaskPars.ToString()].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.foodDic[config.TaskPars.ToString()].level + "/" + config.ParsTime;
                break;
            case TaskType.UpVeg:
                EasyExcelGenerated.VegConfig vc = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(config.TaskPars.ToString());
                desTF.text = string.Format(config.TaskDes, vc.Name, config.ParsTime);
                canGet = MainPlayManager.playData.vegDic[config.TaskPars.ToString()].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.vegDic[config.TaskPars.ToString()].level + "/" + config.ParsTime;
                break;
            case TaskType.UpAssist:
                EasyExcelGenerated.AssistantConfig sc = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.AssistantConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, sc.Name, config.ParsTime);
                // assistDic is keyed by int, unlike the food and vegetable dictionaries, which use
                // the string form of TaskPars.
                canGet = MainPlayManager.playData.assistDic[config.TaskPars].level >= config.ParsTime;
                proTF.text = "任务进度：" + MainPlayManager.playData.assistDic[config.TaskPars].level + "/" + config.ParsTime;
                break;
            case TaskType.GetVeg:
                EasyExcelGenerated.VegConfig v1c = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(config.TaskPars.ToString());
                desTF.text = string.Format(config.TaskDes, v1c.Name, config.ParsTime);
                // Uses the GetVeg task counter, not the vegetable's stock, against ParsTime.
                canGet = TaskCtro.taskData.paraDic[(TaskType)config.TaskType] >= config.ParsTime;
                proTF.text = "任务进度：" + TaskCtro.taskData.paraDic[(TaskType)config.TaskType]+"/"+ config.ParsTime;
                break;
            case TaskType.ULFood:
                EasyExcelGenerated.FoodConfig f1c = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.FoodConfig>(config.TaskPars.ToString());
                desTF.text = string.Format(config.TaskDes, f1c.Name);
                canGet = !(MainPlayManager.playData.foodDic[config.TaskPars.ToString()].isLock);
                proTF.text = "任务进度：" + (canGet? "1/1": "0/1");
                break;
            case TaskType.ULPeo:
                EasyExcelGenerated.CustomerConfig cc= CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.CustomerConfig>(config.TaskPars);
                desTF.text = string.Format(config.TaskDes, cc.Name);
                canGet = !(MainPlayManager.playData.customerDic[config.TaskPars].isLock);
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
            case TaskType.ULVeg:
                EasyExcelGenerated.VegConfig v2c = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(config.TaskPars.ToString());
                desTF.text = string.Format(config.TaskDes, v2c.Name);
                canGet = !(MainPlayManager.playData.vegDic[config.TaskPars.ToString()].isLock);
                proTF.text = "任务进度：" + (canGet ? "1/1" : "0/1");
                break;
        }
        // The go button is hidden once the task can be claimed.
        goBt.gameObject.SetActive(!canGet);
    }
}
