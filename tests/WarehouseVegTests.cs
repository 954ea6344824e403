/*
 * Checks the warehouse page and the vegetable upgrade list through taps on the main scene. Counts
 * and coins are set in Play before a page opens, and the tests read the shown texts, the tips and
 * the task counts.
 */
using UnityEngine;
using Xunit;

public class WarehouseVegTests : GameTest
{
    // Warehouse: every vegetable with its stock and recipe, fill against capacity, close.
    [Fact]
    public void Warehouse()
    {
        Restart();
        Play.vegDic["1"].vegNum = 150;
        Tap("equips5/equipBt");
        Assert.Contains("itemPrefab/count: \"150kg\"", Screen);
        // Four count lines, one for each vegetable listed; 150 of the 500 kg capacity shows as
        // 30%.
        Assert.Equal(4, Screen.Split("/count:").Length - 1);
        Assert.Contains("itemPrefab/describe: \"3kg南瓜,可制作1份南瓜饼\"", Screen);
        Assert.Contains("WarehoursePage/capacityText: \"150kg/500kg\"", Screen);
        Assert.Contains("WarehoursePage/proText: \"30%\"", Screen);
        Tap("WarehoursePage/closeBtn");
        Assert.DoesNotContain("WarehoursePage", Screen);
    }

    // Vegetable upgrade pays coins and vegetables, levels up and counts the task.
    [Fact]
    public void VegetableUpgrade()
    {
        Restart();
        EndGuide();
        Play.vegDic["1"].vegNum = 7;
        Tap("MainPage/equipBt");
        // Level 0 costs 5 of vegetable 1 and 20 coins, so coins end at 80 and 7 vegetables become
        // 2, while yield rises to 7.5 kg.
        Assert.Contains("vegItems0/vegUpNumCost: \"7/5\"", Screen);
        Assert.Contains("vegItems0/upLevelCost: \"20\"", Screen);
        Tap("vegItems0/upLevelBtn");
        Assert.Equal(80, Play.coin);
        Assert.Equal(2, Play.vegDic["1"].vegNum);
        Assert.Equal(1, TaskCtro.taskData.paraDic[TaskType.UpVeg]);
        Assert.Contains("vegItems0/levelText: \"Lv:1\"", Screen);
        Assert.Contains("vegItems0/detailText: \"生产量:7.5kg\"", Screen);
    }

    [Fact]
    public void ShortfallsAndLockGiveTheirTips()
    {
        Restart();
        EndGuide();
        Play.coin = 10;
        Play.vegDic["2"].vegNum = 5;
        Tap("MainPage/equipBt");
        // When vegetables are short the tip shows without the TipsPopUp page, but when coins are
        // short it comes in TipsPopUp.
        Tap("vegItems2/lockBt2");
        Assert.Contains("tipTF: \"蔬菜不足,请去菜地种植获取吧!\"", Screen);
        Assert.DoesNotContain("TipsPopUp", Screen);
        Tap("vegItems1/lockBt2");
        Assert.Contains("TipsPopUp/tipTF: \"金币不足，快去收获蔬菜赚金币吧！\"", Screen);
        Assert.DoesNotContain("vegItems0/lockGO", Screen);
        // The fourth item is still locked and its lock opens LockTipPage; none of these taps
        // raises vegetable 2's level.
        Tap("vegItems3/lockGO/lockBt");
        Assert.Contains("LockTipPage/nameTF: \"南瓜\"", Screen);
        Assert.Equal(0, Play.vegDic["2"].level);
    }

    [Fact]
    public void EveryThirdUpgradeOpensAnEnvelopeUpToTopLevel()
    {
        Restart();
        EndGuide();
        Play.coin = 170;
        Play.vegDic["1"].vegNum = 35;
        Tap("MainPage/equipBt");
        // The third upgrade opens an UpVeg envelope, resets upVegTimes to 0 and reaches the top
        // level, where the cost shows 满级 and the button is gone.
        Tap("vegItems0/upLevelBtn");
        Tap("vegItems0/upLevelBtn");
        Assert.False(Page<RedPage>().gameObject.activeSelf);
        Tap("vegItems0/upLevelBtn");
        Assert.True(Page<RedPage>().gameObject.activeSelf);
        Assert.Equal(RedIn.UpVeg, Page<RedPage>().redIn);
        Assert.Equal(0, Play.upVegTimes);
        Assert.Contains("vegItems0/upLevelCost: \"满级\"", Screen);
        Assert.DoesNotContain("vegItems0/upLevelBtn", Screen);
    }
}
