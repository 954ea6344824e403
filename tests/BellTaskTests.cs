/*
 * Tests the bell that spends tickets to call customers, and the main task line from its task page
 * through pay and routing. Restart builds a fresh game, Tap and Click drive buttons, and Screen or
 * the static data are read back. A test that needs a starting state writes and saves it before
 * Restart, so the game loads it as it would from disk.
 */
using System;
using EasyExcelGenerated;
using UnityEngine;
using Xunit;

public class BellTaskTests : GameTest
{
    /// <summary>
    /// One full ring: Bell shows that eight taps take the tickets from 15 to 14, call one waiting
    /// customer and set the progress label back to 0/8.
    /// </summary>
    static void Ring() { for (int i = 0; i < 8; i++) Tap("SolicitCtro/solicitBtn"); }

    // Bell: eight taps spend a ticket and call a customer; the ticket refills in 30 s.
    [Fact]
    public void Bell()
    {
        Restart();
        Assert.Contains("SolicitCtro/proImg fill=0.00", Screen);
        Ring();
        Assert.Equal(14, Play.solicitTimes);
        Assert.Single(CSingleton<GameManager>.Instance.waitEatCus);
        Assert.Contains("SolicitCtro/proText: \"0/8\"", Screen);
        Assert.Contains("SolicitCtro/timesTF: \"x14\"", Screen);
        // Thirty seconds of frames return the spent ticket.
        Engine.Tick(30);
        Assert.Contains("SolicitCtro/timesTF: \"x15\"", Screen);
    }

    [Fact]
    public void TicketsRefillWhileAwayAndByAd()
    {
        Restart();
        Play.solicitTimes = 3;
        // A lock time 100 s in the past counts as time away, and the next start turns 3 tickets
        // into 9.
        Play.solicitLockTime = DateTime.Now.AddSeconds(-100);
        MainPlayManager.SavePlayData();
        Restart();
        Assert.Equal(9, Play.solicitTimes);
        Assert.Contains("SolicitCtro/timesTF: \"x9\"", Screen);
        Play.solicitTimes = 10;
        // The same time away, starting from 10, stops at 15, the count a fresh farm shows.
        Play.solicitLockTime = DateTime.Now.AddSeconds(-100);
        MainPlayManager.SavePlayData();
        Restart();
        Assert.Equal(15, Play.solicitTimes);
        Play.solicitTimes = 0;
        // At zero the tap spends nothing and offers an ad, and confirming the ad sets the count to
        // 15.
        Tap("SolicitCtro/solicitBtn");
        Assert.Equal(0, Play.solicitTimes);
        Assert.Contains("TipsPopUp/tipTF: \"观看视频，获得拉新券\"", Screen);
        Tap("TipsPopUp/sureBt");
        Assert.Equal(15, Play.solicitTimes);
    }

    // Task page from the task line shows progress; get pays gold and moves to the next task.
    [Fact]
    public void TaskPage()
    {
        Restart();
        Tap("MainTaskPage/taskBt");
        Assert.Contains("TaskGoPage/desTF: \"招揽1位客人\"", Screen);
        Assert.Contains("TaskGoPage/proTF: \"任务进度：0/1\"", Screen);
        // Click calls the get handler without Engine.Tap. With progress at 0/1 it pays nothing, so
        // coin stays 100 and the index stays 0.
        Click(Page<TaskGoPage>().getBt);
        Assert.Equal((100, 0), (Play.coin, TaskCtro.taskData.taskIndex));
        Ring();
        Assert.Contains("TaskGoPage/proTF: \"任务进度：1/1\"", Screen);
        Assert.DoesNotContain("goBt", Screen);
        Tap("TaskGoPage/getBt");
        // The pay lands after a second of frames: 100 plus 50 gold.
        Engine.Tick(1);
        Assert.Equal(150, Play.coin);
        Assert.Equal(1, TaskCtro.taskData.taskIndex);
        Assert.Contains("MainTaskPage/desTF: \"收获白菜2次\"", Screen);
    }

    [Fact]
    public void GetPaysRedForOtherRewTypes()
    {
        // The constructor's Restart(false) has already made fresh static data, so task 1 can be
        // set at its goal of 2 and saved before the first start.
        TaskCtro.taskData.taskIndex = 1;
        TaskCtro.taskData.paraDic[TaskType.GetVeg] = 2;
        TaskCtro.Save();
        Restart();
        Tap("MainTaskPage/taskBt");
        Tap("TaskGoPage/getBt");
        Engine.Tick(1);
        Assert.Equal(100, Play.redNum);
        Assert.Equal(100, Play.coin);
        Assert.Equal(2, TaskCtro.taskData.taskIndex);
    }

    [Fact]
    public void OnlyTheNamedVegetableCountsForItsHarvestTask()
    {
        TaskCtro.taskData.taskIndex = 1;
        TaskCtro.Save();
        Restart();
        foreach (var id in new[] { "2", "1" })
            FlowScript.mThis.OneGold(Vector2.zero, new RewData(RewType.Veg), 1, 0.1f, CSingleton<StaticData>.Instance.GetInfo<VegConfig>(id));
        Engine.Tick(1);
        Assert.Equal(1, TaskCtro.taskData.paraDic[TaskType.GetVeg]);
        Assert.Contains("MainTaskPage/proTF: \"1/2\"", Screen);
    }

    [Fact]
    public void GoRoutesByTaskType()
    {
        Restart();
        EndGuide();
        var guide = MonoSingleton<UIGuidePanel>.Instance;
        Tap("MainTaskPage/taskBt");
        Tap("TaskGoPage/goBt");
        Assert.Equal(WeakType.MainTask, guide.curWeak);
        Assert.False(Page<TaskGoPage>().gameObject.activeSelf);
        TaskCtro.taskData.taskIndex = 3;
        // ShowTask refreshes the task line after the index is set by hand, so taskBt opens the new
        // task.
        CSingleton<TaskCtro>.Instance.ShowTask();
        Tap("MainTaskPage/taskBt");
        Tap("TaskGoPage/goBt");
        Assert.Contains("LockTipPage/nameTF: \"南瓜\"", Screen);
        TaskCtro.taskData.taskIndex = 6;
        CSingleton<TaskCtro>.Instance.ShowTask();
        Tap("MainTaskPage/taskBt");
        Tap("TaskGoPage/goBt");
        Assert.Contains("LockTipPage/nameTF: \"菜地3\"", Screen);
        Assert.Contains("LockTipPage/unlockBt [tap]", Screen);
        Page<TaskGoPage>().GoDeal(CSingleton<StaticData>.Instance.GetInfoList<TaskConfig>()[2]);
        Assert.Equal(WeakType.UpVeg, guide.curWeak);
        Assert.True(Page<EquipPage>().gameObject.activeSelf);
    }
}
