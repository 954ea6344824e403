/*
 * Main screen's task line. Show takes the task at TaskCtro's taskIndex from the TaskConfig list
 * and works out a target name and have/need progress for that task type. It then writes both
 * texts, and hides the line once the index passes the list. currConfig stays readable by other
 * code, such as FlowScript.Pay checking GetVeg harvests. Tapping the line plays the click sound
 * and opens TaskGoPage with currConfig, so Show must have run at least once to set it.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main screen's task line: the current task's description and progress; a tap opens TaskGoPage.
/// </summary>
public class MainTaskPage : MonoBehaviour
{
    public static MainTaskPage mThis;
    public TaskConfig currConfig;
    public Text desTF, proTF;
    public Button taskBt;

    void Awake()
    {
        mThis = this;
        taskBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            TaskGoPage page = UIManager.Instance.GetBase<TaskGoPage>();
            page.InitData(currConfig);
            page.Show();
        });
    }

    /// <summary>
    /// Description as TaskGoPage formats it ({0} = the target's name, or the count for counter
    /// tasks); progress have/need, 0/1 or 1/1 for unlock tasks. Hidden once every task is done.
    /// </summary>
    public void Show()
    {
        StaticData sd = CSingleton<StaticData>.Instance;
        var list = sd.GetInfoList<TaskConfig>();
        // An index at or past the list length means all tasks are done: the line hides, and the
        // return below stops before the list is indexed.
        gameObject.SetActive(TaskCtro.taskData.taskIndex < list.Count);
        if (TaskCtro.taskData.taskIndex >= list.Count) return;
        currConfig = list[TaskCtro.taskData.taskIndex];
        PlayData data = MainPlayManager.playData;
        TaskType type = (TaskType)currConfig.TaskType;
        int par = currConfig.TaskPars;
        // Food and vegetable tables use string ids, which here are the integer TaskPars as text:
        // 101 becomes "101".
        string key = par.ToString();
        // Typed as object so the same slot can hold either the int ParsTime or a string name for
        // string.Format.
        object name = currConfig.ParsTime;
        // By default, progress is the stored per-type counter against ParsTime; level and unlock
        // cases overwrite have, and unlock cases also set need.
        int have = TaskCtro.taskData.paraDic[type], need = currConfig.ParsTime;
        switch (type)
        {
            case TaskType.UpEquip:
                // Here TaskPars is an EquipConfig id, and the slot is looked up in equipBuyDic
                // under that row's own type.
                EquipConfig ec = sd.GetInfo<EquipConfig>(par);
                name = ec.Name;
                // The slot must exist in equipBuyDic for its type, because isLock is read directly
                // from the found slot.
                have = Helper.GetDataByList((EquipType)ec.EquipType, ec.Id).isLock ? 0 : 1;
                need = 1;
                break;
            case TaskType.UpFood:
                name = sd.GetInfo<FoodConfig>(key).Name;
                // Level tasks compare the current level with ParsTime: level 3 with ParsTime 5
                // shows 3/5.
                have = data.foodDic[key].level;
                break;
            case TaskType.UpVeg:
                name = sd.GetInfo<VegConfig>(key).Name;
                have = data.vegDic[key].level;
                break;
            case TaskType.UpAssist:
                name = sd.GetInfo<AssistantConfig>(par).Name;
                have = data.assistDic[par].level;
                break;
            // GetVeg keeps the counter progress, which FlowScript.Pay raises only for this task's
            // vegetable.
            case TaskType.GetVeg:
                name = sd.GetInfo<VegConfig>(key).Name;
                break;
            case TaskType.ULFood:
                name = sd.GetInfo<FoodConfig>(key).Name;
                have = data.foodDic[key].isLock ? 0 : 1;
                need = 1;
                break;
            case TaskType.ULPeo:
                name = sd.GetInfo<CustomerConfig>(par).Name;
                have = data.customerDic[par].isLock ? 0 : 1;
                need = 1;
                break;
            case TaskType.ULVeg:
                name = sd.GetInfo<VegConfig>(key).Name;
                have = data.vegDic[key].isLock ? 0 : 1;
                need = 1;
                break;
        }
        // {1} is always ParsTime, so a description can show both the name and the target amount.
        desTF.text = string.Format(currConfig.TaskDes, name, currConfig.ParsTime);
        proTF.text = have + "/" + need;
    }
}
