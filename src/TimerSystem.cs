/*
 * Queued callbacks run from Update once Unity's Time.time reaches their due time; each firing
 * reschedules the task and drops it when its count runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum PETimeUnity { Second }

/// <summary>
/// 定时任务：delay 秒后执行，共 count 次（isLoop 则一直重复），按引擎时间在 Update 里跑
/// </summary>
public class TimerSystem : MonoSingleton<TimerSystem>
{
    class TimeTask
    {
        public Action callback;
        public float delay, time;
        public int count;
    }
    private List<TimeTask> taskList = new List<TimeTask>();

    public void AddTimeTask(Action callback, float delay, int count = 1, bool isLoop = false, PETimeUnity unit = PETimeUnity.Second)
    {
        // A loop gets count -1, so the decrement in Update never reaches 0 and the task stays
        // queued.
        taskList.Add(new TimeTask { callback = callback, delay = delay, time = Time.time + delay, count = isLoop ? -1 : count });
    }

    void Update()
    {
        foreach (TimeTask task in taskList.ToArray())
        {
            if (Time.time < task.time) continue;
            // Each due time steps from the old one, so a late frame doesn't push back later runs.
            task.time += task.delay;
            if (--task.count == 0) taskList.Remove(task);
            task.callback();
        }
    }
}
