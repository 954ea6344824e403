using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reward icons that fly to this object, then the reward is paid once.
/// </summary>
public class FlowScript : MonoBehaviour
{
    public static FlowScript mThis;

    void Awake()
    {
        mThis = this;
    }

    public void GloadGold(Transform from, RewData rew, int count, float time)
    {
        OneGold(from.GetRectTransform().anchoredPosition, rew, count, time);
    }

    public void OneGold(Vector2 from, RewData rew, int count, float time, VegConfig veg = null)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject icon = new GameObject("icon");
            icon.AddComponent<Image>();
            icon.transform.SetParent(transform);
            RectTransform rt = icon.transform.GetRectTransform();
            rt.anchoredPosition = from;
            bool pay = i == 0;
            rt.DOAnchorPos(Vector2.zero, time).OnComplete(() =>
            {
                Destroy(icon);
                if (pay) Pay(rew, veg);
            });
        }
    }

    void Pay(RewData rew, VegConfig veg)
    {
        if (rew.type != RewType.Veg)
        {
            CSingleton<MainPlayManager>.Instance.AddRew(rew);
            return;
        }
        // Harvest: ReceiveGood times the UpPro of the vegetable's level (1 without a level row).
        VegData data = MainPlayManager.playData.vegDic[veg.Id];
        UpVegConfig up = CSingleton<StaticData>.Instance.GetInfo<UpVegConfig>(veg.Id + "_" + data.level);
        data.vegNum += veg.ReceiveGood * (up == null ? 1 : up.UpPro);
        CSingleton<RunLightCtro>.Instance.AddVeg(veg.Id);
        // Only the vegetable that the current GetVeg task names counts towards it.
        TaskConfig task = MainTaskPage.mThis.currConfig;
        if (task != null && (TaskType)task.TaskType == TaskType.GetVeg && task.TaskPars.ToString() == veg.Id)
            CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.GetVeg, 1);
        MainPlayManager.SavePlayData();
        EventSystem.Broadcast(EventEnum.VegClick);
    }
}
