/*
 * Tests the start of the game and the main screen: seeding and reloading the save, the main
 * buttons, the guide's equip button, counting reward labels, milestone envelopes, money formatting
 * and the once-a-day reset. Each start goes through Restart. Values are read from Screen, the
 * pages or the static data, and data saved before a Restart is what the next start loads.
 */
using System;
using UnityEngine;
using Xunit;

public class MainScreenTests : GameTest
{
    static MainPlayManager Main => CSingleton<MainPlayManager>.Instance;
    static RedPage Red => Page<RedPage>();

    // Start seeds and saves a new farm, fills the main screen, resets the day, counts online seconds; a second start loads the save.
    [Fact]
    public void StartSeedsThenLoadsTheSave()
    {
        // The login name and id are saved before the first start and show up on the player info
        // page.
        LoadCtro.loadData.name = "阿明";
        LoadCtro.loadData.userId = "u7";
        LoadCtro.Save();
        Restart();
        // isFir is true on a first start with no save and false on later starts.
        Assert.True(MainGame.m_this.isFir);
        foreach (var s in new[] { "redTF: \"0\"", "goldTF: \"100\"", "starTF: \"0\"", "pigTF: \"0\"", "orderList0/nameTF: \"白菜\"",
            "timesTF: \"x15\"", "MainTaskPage/desTF: \"招揽1位客人\"", "UIGuidePanel/guideTF: \"欢迎来到农场！点一下空地种菜吧\"" })
            Assert.Contains(s, Screen);
        Assert.Equal(("阿明", "u7"), (Page<PlayerInfoPage>().nameTF.text, Page<PlayerInfoPage>().idTF.text));
        Assert.Equal((4, 2, 2, 4, 4, 4, 4), (Play.plotDic.Count, Play.equipDic.Count, Play.assistDic.Count, Play.vegDic.Count,
            Play.foodDic.Count, Play.customerDic.Count, Play.shearDic.Count));
        Assert.Equal((20, 1), (Play.waterTimes, CenterManager.centerData.loginTimes));
        int online = SignInCtro.signInData.onlineTimes;
        // Online seconds follow frame time, so three ticked seconds add three.
        Engine.Tick(3);
        Assert.Equal(online + 3, SignInCtro.signInData.onlineTimes);
        Play.coin = 150;
        MainPlayManager.SavePlayData();
        Restart();
        Assert.False(MainGame.m_this.isFir);
        Assert.Contains("goldTF: \"150\"", Screen);
        // A restart on the same day does not count another login.
        Assert.Equal(1, CenterManager.centerData.loginTimes);
    }

    // The main buttons open their pages; withdraw only with a voucher.
    [Fact]
    public void MainButtonsOpenTheirPages()
    {
        Restart();
        // The withdraw button is absent until a voucher is credited and the game is restarted.
        // EndGuide also shows the funBox buttons.
        Assert.DoesNotContain("tiBt", Screen);
        RedWithdrawData.Instance.UpdateVoucherPro(1);
        EndGuide();
        Restart();
        var pages = new (string, Func<UIBase>)[] { ("funBox/signInBtn", Page<UISignInPage>), ("funBox/clockInBtn", Page<ClockInPage>),
            ("funBox/dayTaskAchiBtn", Page<DayTaskAchiPage>), ("funBox/playDiglettBtn", Page<UISmallGameTwo>), ("funBox/flyCutterBtn", Page<UISmallGameOne>),
            ("funBox/playerInfoBtn", Page<PlayerInfoPage>), ("funBox/pigBt", Page<PigMoneyUI>), ("tiObj/tiBt", Page<WithdrawUI>), ("funBox/eventTestBtn", Page<EventTest>),
            ("funBox/customerBtn", Page<CustomPage>), ("funBox/addMonBt", Page<TipsPopUp>), ("equipBt", Page<EquipPage>) };
        foreach (var (bt, page) in pages)
        {
            Tap("MainPage/" + bt);
            Assert.True(page().gameObject.activeSelf, bt);
        }
        Assert.Equal("快去收获蔬菜赚金币吧！", Page<TipsPopUp>().tipTF.text);
    }

    [Fact]
    public void EquipButtonDuringAndAfterGuide()
    {
        Restart();
        // During the guide funBox is hidden, and equipBt opens the equipment page on item 57 at
        // guide step 1. A second tap at that step does not reopen it.
        Assert.DoesNotContain("funBox", Screen);
        Tap("MainPage/equipBt");
        Assert.True(Page<EquipPage>().gameObject.activeSelf);
        Assert.Equal((EquipPageType.EquipType, "57", 1), (Page<EquipPage>().tab, Page<EquipPage>().itemId, GuideCtro.guideData.guideIndex));
        Page<EquipPage>().Hide();
        Tap("MainPage/equipBt");
        Assert.False(Page<EquipPage>().gameObject.activeSelf);
        Assert.Equal(1, GuideCtro.guideData.guideIndex);
        // Three taps on nextBt finish the guide, and after that equipBt opens the page normally.
        for (int i = 0; i < 3; i++) Tap("UIGuidePanel/nextBt");
        Assert.True(GuideCtro.guideData.isGuided);
        Assert.True(Page<MainPage>().funBox.activeSelf && Page<MainPage>().dog.gameObject.activeSelf);
        Tap("MainPage/equipBt");
        Assert.True(Page<EquipPage>().gameObject.activeSelf);
    }

    // A reward counts the label from old to new and pulses its box.
    [Fact]
    public void RewardCountsTheLabelUp()
    {
        Restart();
        var page = Page<MainPage>();
        Main.AddRew(new RewData(RewType.Gold, 50));
        // Adding 50 gold to 100: a quarter second in, the label is between the old and new values
        // and the box is scaled up. By 0.75 s it reads 150 at scale 1.
        Engine.Tick(0.25f);
        Assert.InRange(int.Parse(page.goldTF.text), 101, 149);
        Assert.True(page.goldBox.localScale.x > 1);
        Engine.Tick(0.5f);
        Assert.Equal("150", page.goldTF.text);
        Assert.Equal(1, page.goldBox.localScale.x, 3);
    }

    // Passing a star or gold milestone opens its envelope once and moves the index.
    [Fact]
    public void MilestonesOpenTheirEnvelopes()
    {
        Restart();
        EndGuide();
        // Eleven stars pass the 10-star milestone, so the index moves to 2 and its envelope opens.
        // One more star reaches no new milestone.
        Main.AddRew(new RewData(RewType.Star, 11));
        Engine.Tick(0.1f);
        Assert.Equal(2, Play.starIndex);
        Assert.Contains("RedPage/desTF: \"恭喜累计获得星星10\"", Screen);
        Tap("RedPage/closeBt");
        Main.AddRew(new RewData(RewType.Star, 1));
        Assert.Equal(2, Play.starIndex);
        Assert.False(Red.isOpen);
        // 150 gold takes the starting 100 to 250, past the 200 milestone.
        Main.AddRew(new RewData(RewType.Gold, 150));
        Engine.Tick(0.1f);
        Assert.Equal(2, Play.goldIndex);
        Assert.Contains("RedPage/desTF: \"恭喜累计收益突破200\"", Screen);
    }

    [Fact]
    public void GoldMilestoneWhileEnvelopeOpenIsOnlyCounted()
    {
        Restart();
        EndGuide();
        // With an envelope already open, the gold milestone only moves the index; the open air
        // envelope and its text stay.
        Red.ShowRed(RedIn.Air);
        Main.AddRew(new RewData(RewType.Gold, 150));
        Engine.Tick(0.1f);
        Assert.Equal(2, Play.goldIndex); // counted once, by GoldRedDeal
        Assert.Equal(RedIn.Air, Red.redIn);
        Assert.Contains("RedPage/desTF: \"恭喜获得气泡红包\"", Screen);
    }

    [Fact]
    public void ConvertMoneyRanges()
    {
        // Below 10000 the fraction is cut, not rounded, so 9999.9 gives 9999. From 10000 the value
        // shows in 万 units with up to two decimals, so 10000 gives 1万 and not 1.00万. 456000000
        // shows in 亿 units.
        Assert.Equal(("9999", "1万", "1.23万", "4.56亿"), (9999.9f.ConvertMoney(), 10000f.ConvertMoney(), 12345f.ConvertMoney(), 456000000f.ConvertMoney()));
    }

    [Fact]
    public void DailyResetRunsOncePerDay()
    {
        Restart();
        // A save dated yesterday triggers the daily reset on start: water times go back to 20 and
        // a second login is counted.
        CenterManager.centerData.inGameDate = DateTime.Now.AddDays(-1);
        CenterManager.SavePlayData();
        Play.waterTimes = 5;
        MainPlayManager.SavePlayData();
        Restart();
        Assert.Equal((20, 2), (Play.waterTimes, CenterManager.centerData.loginTimes));
        Assert.Equal(DateTime.Now.Date, CenterManager.centerData.inGameDate.Date);
        Play.waterTimes = 5;
        MainPlayManager.SavePlayData();
        // A further start on the same day keeps the 5 water times and the login count.
        Restart();
        Assert.Equal((5, 2), (Play.waterTimes, CenterManager.centerData.loginTimes));
    }
}
