using BayatGames.SaveGamePro;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the main task line (current TaskConfig row and per-type counters), saved to TaskData.dat.
/// </summary>
public class TaskCtro : CSingleton<TaskCtro>
{
    public static TaskData taskData = new TaskData();

    public void ForChu()
    {
        TaskData forChuData = SaveGame.Load<TaskData>("TaskData.dat");
        if (forChuData != null)
        {
            taskData = forChuData;
        }
    }

    public static void Save()
    {
        SaveGame.Save<TaskData>("TaskData.dat", taskData);
    }

    public void ShowTask()
    {
        MainTaskPage.mThis.Show();
    }

    public void AddMainTaskTimes(TaskType type, int num)
    {
        taskData.paraDic[type] += num;
        Save();
        EventSystem.Broadcast(EventEnum.ReFInitTaskPage);
        ShowTask();
    }

    /// <summary>
    /// Moves to the next TaskConfig row; past the last row the task line hides.
    /// </summary>
    public void NextTaskNum()
    {
        taskData.taskIndex++;
        Save();
        ShowTask();
    }
}

public class TaskData
{
    /// <summary>
    /// 当前任务（TaskConfig 列表下标）
    /// </summary>
    public int taskIndex;
    public Dictionary<TaskType, int> paraDic = new Dictionary<TaskType, int>();
    public TaskData()
    {
        foreach (TaskType t in Enum.GetValues(typeof(TaskType)))
        {
            paraDic[t] = 0;
        }
    }
}
