using System;
using EasyExcelGenerated;

/// <summary>
/// A helper's level, lock and work/rest state; nextStateTime is when the state next flips.
/// </summary>
public class AssistData
{
    public int id;
    public int level;
    public bool isLock;
    public bool workState;
    public DateTime nextStateTime;
    public AssistData(int id, int level, bool isLock)
    {
        this.id = id;
        this.level = level;
        this.isLock = isLock;
    }

    public void SwitchState()
    {
        workState = !workState;
        AssistantConfig config = CSingleton<StaticData>.Instance.GetInfo<AssistantConfig>(id);
        nextStateTime = GameClock.GetGameTime.AddSeconds(workState ? config.WorkTime : config.RestTime);
    }
}
