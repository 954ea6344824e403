/*
 * Tests planting, vegetable and plot unlocks, growth and harvest, the speed-up ad, helper shifts
 * and GameManager's small rules. Plant taps a plot and then a seed row. Coin figures count down
 * from the 100 a fresh farm starts with. Starting states are set on the static play data after
 * Restart, or saved before one.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests : GameTest
{
    static GameManager Gm => CSingleton<GameManager>.Instance;
    static RedPage Red => Page<RedPage>();

    static void Plant(int plot, int row)
    {
        Tap("equips" + plot + "/plotBt");
        Tap("VegSeedPage/rowBts" + row);
    }

    // Planting pays PlantCost, grows the plot, opens the new-vegetable envelope, counts share goals and pops the share page.
    [Fact]
    public void PlantOnEmptyPlot()
    {
        Restart();
        EndGuide();
        Plant(0, 0);
        // Row 0's cabbage costs 10, so 100 becomes 90.
        Assert.Equal(90, Play.coin);
        Assert.Contains("equips0/stateTF: \"白菜 10秒\"", Screen);
        Assert.Contains("RedPage/desTF: \"恭喜解锁白菜\"", Screen);
        Assert.Equal(1, Play.shearDic[1].num);
        // The share page waits for the second planting of the same vegetable, when its share count
        // reaches 2.
        Assert.False(Page<ShearRedPage>().gameObject.activeSelf);
        Plant(1, 0);
        Assert.Equal(80, Play.coin);
        Assert.Equal(2, Play.shearDic[1].num);
        Assert.True(Page<ShearRedPage>().gameObject.activeSelf);
    }

    // A locked vegetable's seed row unlocks it for LockCondition coins.
    [Fact]
    public void UnlockVegetableFromSeedPage()
    {
        Restart();
        Tap("equips0/plotBt");
        Assert.Contains("rowBts3: \"南瓜 解锁:80\"", Screen);
        Tap("VegSeedPage/rowBts3");
        // The pumpkin's unlock costs 80 of the 100 coins and only unlocks it; the plot stays
        // empty.
        Assert.Equal(20, Play.coin);
        Assert.False(Play.vegDic["4"].isLock);
        Assert.Contains("rowBts3: \"南瓜 种植:50\"", Screen);
        Assert.Contains("RedPage/desTF: \"恭喜解锁南瓜\"", Screen);
        Assert.Contains("equips0/stateTF: \"空地\"", Screen);
    }

    // A planted plot ripens after GrowTime; its envelope delivers the crop and counts it for the order.
    [Fact]
    public void GrowAndHarvest()
    {
        Restart();
        EndGuide();
        Plant(0, 0);
        Tap("RedPage/closeBt");
        Engine.Tick(8);
        Restart(); // its second of frames counts too
        // Cabbage grows in 10 s: 8 s are ticked and 1 more passes at start, leaving 1. Growth time
        // therefore carries across the restart.
        Assert.Contains("equips0/stateTF: \"白菜 1秒\"", Screen);
        Engine.Tick(1.1f);
        Assert.Contains("equips0/stateTF: \"可收获\"", Screen);
        Tap("equips0/plotBt");
        Assert.Contains("RedPage/desTF: \"恭喜成功收获白菜!\"", Screen);
        Assert.Contains("equips0/stateTF: \"空地\"", Screen);
        Tap("RedPage/closeBt");
        Engine.Tick(1);
        Assert.Equal(5, Play.vegDic["1"].vegNum);
        Assert.Contains("orderList0/proTF: \"1/1\"", Screen);
    }

    // The scarecrow's speed-up offer (ad) finishes every growing plot; a locked plot's unlock pays its price and extends it.
    [Fact]
    public void SpeedUpAndExtend()
    {
        Restart();
        Plant(0, 0);
        Tap("InitEquip/scarecrowBt");
        Assert.Contains("TipsPopUp/tipTF: \"观看视频，所有菜地立即成熟\"", Screen);
        // Logged captures the console while sureBt is tapped, and the ShowRwAd line shows that the
        // speed_video ad was requested.
        Assert.Contains("ShowRwAd(speed_video)", Logged(() => Tap("TipsPopUp/sureBt")));
        Assert.Contains("equips0/stateTF: \"可收获\"", Screen);
        Tap("equips2/plotBt");
        Tap("LockTipPage/unlockBt");
        // Plot 3 costs 100 and only 90 coins are left after planting, so the unlock is refused.
        // With 150 coins it unlocks, leaving 50.
        Assert.Contains("tipTF: \"金钱不足 需要金币： 100\"", Screen);
        Assert.True(Play.plotDic[EquipType.VegPlot3].isLock);
        Play.coin = 150;
        Tap("equips2/plotBt");
        Tap("LockTipPage/unlockBt");
        Assert.Equal(50, Play.coin);
        Assert.False(Play.plotDic[EquipType.VegPlot3].isLock);
        Assert.Contains("equips2/stateTF: \"空地\"", Screen);
        Assert.Equal(4, Play.lockPlotIndex);
    }

    // Unlocking a vegetable unlocks its foods and special customers; achievements record the counts.
    [Fact]
    public void CodexFollowsVegetables()
    {
        Restart();
        Play.vegDic["4"].isLock = false;
        // VegChangeData carries the pumpkin's unlock on to its food, its customers and the
        // achievement counts.
        CSingleton<MainPlayManager>.Instance.VegChangeData();
        Assert.False(Play.foodDic["104"].isLock);
        Assert.False(Play.customerDic[4].isLock);
        var achi = DayTaskAchiCtro.dayTaskAchiData.achiDic;
        Assert.Equal((4, 2), (achi[AchiType.VegClassCount], achi[AchiType.GuestsClassCount]));
    }

    // AutoSwitch flips a helper's work/rest state on time and keeps cycling; a short hire ends on its timer.
    [Fact]
    public void HelpersSwitchOnTime()
    {
        Restart();
        var a = Play.assistDic[2];
        a.isLock = false;
        a.nextStateTime = DateTime.Now.AddSeconds(-1);
        // With the switch time already past, AutoSwitch puts the helper to work at once. The ticks
        // show that a work spell ends within 61 s and a rest within 31 s.
        Gm.AutoSwitch(a);
        Assert.True(a.workState);
        Engine.Tick(61);
        Assert.False(a.workState);
        Engine.Tick(31);
        Assert.True(a.workState);
        var b = Play.assistDic[1];
        b.isLock = b.workState = Gm.assistShortEmploy[1] = true;
        b.nextStateTime = DateTime.Now.AddSeconds(5);
        Gm.AutoSwitch(b);
        Engine.Tick(3);
        Assert.True(b.workState);
        Engine.Tick(3);
        // Six seconds pass the 5-second short hire, so it ends, clears its flag and hides the
        // XiaoPiCtro object.
        Assert.False(b.workState || Gm.assistShortEmploy[1]);
        Assert.False(MonoSingleton<XiaoPiCtro>.Instance.gameObject.activeSelf);
    }

    // GetListByNum, MeetPer, vibrateShort and CanRedDeal.
    [Fact]
    public void SmallRules()
    {
        Restart();
        // Each of 1 to 5 comes back once, in any order, so the list is sorted before comparing.
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Gm.GetListByNum(5, 1, 5).OrderBy(i => i));
        Assert.True(Gm.MeetPer(100, 100));
        Assert.Contains("AdControl.vibrate()", Logged(() => Gm.vibrateShort()));
        Gm.canRed = false;
        Gm.CanRedDeal();
        // CanRedDeal turns canRed back on after a delay between 59 and 61 seconds; SmallRuleEdges
        // checks the lower side.
        Engine.Tick(61);
        Assert.True(Gm.canRed);
    }

    [Fact]
    public void TooFewCoinsToPlantOrUnlock()
    {
        Restart();
        Play.coin = 20;
        Plant(0, 2);
        // Row 2 costs 30, so 20 coins shows both tips and plants nothing.
        Assert.Contains("TipScript/tipTF: \"金钱不足 需要金币： 30\"", Screen);
        Assert.Contains("TipsPopUp/tipTF: \"金币不足，快去收获蔬菜赚金币吧！\"", Screen);
        Assert.Contains("equips0/stateTF: \"空地\"", Screen);
        Page<LockTipPage>().InitData(Play.vegDic["4"]);
        Engine.Tick(0.05f);
        Tap("LockTipPage/unlockBt");
        Assert.Contains("TipScript/tipTF: \"金钱不足 需要金币： 80\"", Screen);
        Assert.True(Play.vegDic["4"].isLock);
        // The refused pumpkin unlock leaves both the lock and the coins as they were.
        Assert.Equal(20, Play.coin);
    }

    [Fact]
    public void SmallRuleEdges()
    {
        Restart();
        Assert.False(Gm.MeetPer(-1, 100));
        SettingsCtro.settingsData.Shake = false;
        // With Shake off, vibrateShort logs nothing.
        Assert.DoesNotContain("vibrate", Logged(() => Gm.vibrateShort()));
        Gm.canRed = false;
        Gm.CanRedDeal();
        Engine.Tick(59);
        Assert.False(Gm.canRed);
    }
}
