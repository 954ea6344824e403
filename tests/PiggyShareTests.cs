/*
 * Checks the piggy bank window, the reward item icons with the check-in page, and the share goal
 * page. Piggy tests move the saved in-game date back a day and restart, which turns today's bonus
 * into yesterday's. Share tests set progress in Play.shearDic, open the page and read the card
 * order through Ids.
 */
using System.Linq;
using EasyExcelGenerated;
using UnityEngine;
using Xunit;

public class PiggyShareTests : GameTest
{
    static PigMoneyUI Pig => Page<PigMoneyUI>();
    static ShearRedPage Share => Page<ShearRedPage>();
    /// <summary>
    /// Card data ids in the order the page shows them.
    /// </summary>
    static int[] Ids => Share.cList.Select(c => c.data.id).ToArray();

    // An envelope's pig bonus shows as today's money; the next day as yesterday's, with a get button.
    [Fact]
    public void PiggyWindow()
    {
        EndGuide();
        Restart();
        PiggyBankData.Instance.UpdatePiggyBank(4);
        Tap("funBox/pigBt");
        Assert.Contains("PigMoneyUI/txtIcon: \"4.00<size=30>%进度值</size>\"", Screen);
        Assert.False(Pig.btnGet.gameObject.activeSelf);
        Assert.False(Pig.GetRed());
        // Dating the save one day back makes the restart treat the bonus as yesterday's: today
        // reads 0, the same 4.00 still shows, and the get button and red dot turn on.
        CenterManager.centerData.inGameDate = System.DateTime.Now.AddDays(-1);
        CenterManager.SavePlayData();
        Restart();
        Assert.Equal(0, PigMoneyData.instance.TodayDayPigMoney);
        Tap("funBox/pigBt");
        Assert.Contains("PigMoneyUI/txtIcon: \"4.00<size=30>%进度值</size>\"", Screen);
        Assert.True(Pig.btnGet.gameObject.activeSelf);
        Assert.True(Pig.GetRed());
    }

    [Fact]
    public void PiggyGetPaysYesterdayAsRed()
    {
        EndGuide();
        Restart();
        PigMoneyData.instance.LastDayPigMoney = 2.5f;
        Tap("funBox/pigBt");
        // Get pays yesterday's 2.5 into red money; the main page shows 2, and the amount reads 0
        // after a restart.
        Tap("PigMoneyUI/btnGet");
        Engine.Tick(1);
        Assert.Equal(2.5f, Play.redNum);
        Assert.Contains("MainPage/redTF: \"2\"", Screen);
        Assert.False(Pig.btnGet.gameObject.activeSelf);
        Assert.False(Pig.GetRed());
        Restart();
        Assert.Equal(0, PigMoneyData.instance.LastDayPigMoney);
    }

    // Reward icons by type with the marker, and the check-in day cells.
    [Fact]
    public void RewardIcons()
    {
        EndGuide();
        Restart();
        var item = Object.Instantiate(Resources.Load<RewItem>("Prefabs/RewItem"));
        // Each case gives the reward type, the expected sprite name, whether the marker object
        // shows, and the icon's x scale.
        var cases = new (RewType t, string icon, bool mark, float scale)[] {
            (RewType.Veg, "veg_last_1", false, 0.5f), (RewType.Pig, "UI/yuanbao", false, 0.8f),
            (RewType.Share, "UI/icon_hongbao", true, 0.8f), (RewType.Gold, "UI/icon_jinqian", false, 1),
            (RewType.Red, "UI/icon_hongbao", true, 1) };
        foreach (var c in cases)
        {
            item.InitData(new RewData(c.t), CSingleton<StaticData>.Instance.GetInfo<VegConfig>("1"));
            Assert.Equal(c.icon, item.icon.sprite.name);
            Assert.Equal(c.mark, item.par.activeSelf);
            Assert.Equal(c.scale, item.icon.transform.localScale.x);
        }
        Tap("funBox/signInBtn");
        Assert.Contains("rewardList0/dayText: \"第1天\"", Screen);
        Assert.Contains("rewardList6/countText: \"300\"", Screen);
        var cells = Page<UISignInPage>().rewardList;
        // Day 1 is the current cell, while day 2 shows neither the current nor the finished mask.
        Assert.Equal(1, cells[0].currentMask.alpha);
        Assert.Equal(0, cells[1].currentMask.alpha + cells[1].finishMask.alpha);
    }

    // Share goals sorted claimable first and claimed last, progress, ticker, tip and go.
    [Fact]
    public void ShareGoals()
    {
        Restart();
        EndGuide();
        // Goal 3 is claimable and goal 1 is already claimed, so cards sort 3 first and 1 last,
        // with 2 and 4 between in id order.
        Play.shearDic[3].num = 3;
        Play.shearDic[1].num = 2;
        Play.shearDic[1].isGet = true;
        Tap("SolicitCtro/oneKeyBtn");
        Assert.Equal(new[] { 3, 2, 4, 1 }, Ids);
        Assert.True(Share.cList[0].getBt.gameObject.activeSelf);
        Assert.True(Share.cList[3].getMask.activeSelf);
        Assert.Contains("ShearRedPage/proTF: \"0/200元\"", Screen);
        string tel = Share.telTF.text;
        // The ticker text changes within three seconds.
        Engine.Tick(3);
        Assert.NotEqual(tel, Share.telTF.text);
        // At 0/200 the withdraw button only shows the progress-short tip.
        Tap("ShearRedPage/tiBt");
        Assert.Equal("提现进度不足，无法提现", TipScript.mThis.tipTF.text);
        Click(Share.cList[1].goBt);
        Assert.Equal("2", Share.guideVegId);
        Assert.Equal(WeakType.Share, MonoSingleton<UIGuidePanel>.Instance.curWeak);
        Assert.False(Share.gameObject.activeSelf);
    }

    [Fact]
    public void ShareClaimByChance()
    {
        Restart();
        EndGuide();
        Play.shearDic[1].num = 2;
        Play.shearDic[2].num = 3;
        Tap("SolicitCtro/oneKeyBtn");
        Assert.Equal(new[] { 1, 2, 3, 4 }, Ids);
        // The first claim pays 20 after two seconds and sends its card to the end under the
        // claimed mask.
        Click(Share.cList[0].getBt);
        Assert.Equal(new[] { 2, 3, 4, 1 }, Ids);
        Assert.True(Share.cList[3].getMask.activeSelf);
        Engine.Tick(2);
        Assert.Equal(20, Play.shareRed);
        Assert.Contains("ShearRedPage/proTF: \"20/200元\"", Screen);
        // Finds a seed whose first 0–1 roll is above 0.5; with it the next claim gives the no-cash
        // tip, still marks goal 2 claimed and moves it last, and shareRed stays 20.
        int seed = Enumerable.Range(0, 99).First(s => { Random.InitState(s); return Random.Range(0f, 1f) > 0.5f; });
        Random.InitState(seed);
        Click(Share.cList[0].getBt);
        Assert.Equal("本次未获得现金奖励,再接再厉哦\t!", TipScript.mThis.tipTF.text);
        Assert.True(Play.shearDic[2].isGet);
        Assert.Equal(new[] { 3, 4, 1, 2 }, Ids);
        Engine.Tick(2);
        Assert.Equal(20, Play.shareRed);
    }
}
