/*
 * Tests the daily check-in, the online reward tiers on the sign-in page, and how stamps from
 * yesterday start a new day. Sign and Dot read the static data on each use, so they follow
 * whatever the latest Restart built. Starting states are written and saved with SignInCtro.Save
 * before Restart.
 */
using UnityEngine;
using Xunit;

public class DailyTests : GameTest
{
    static SignInData Sign => SignInCtro.signInData;
    static GameObject Dot => MonoSingleton<MainRedPointManager>.Instance.signInRed;

    // Check-in: today's claim (ad) pays the day's red coins and marks the day.
    [Fact]
    public void CheckIn()
    {
        // The funBox buttons are hidden while the guide runs, so the guide is ended before the
        // start.
        EndGuide();
        Restart();
        Tap("funBox/signInBtn");
        Assert.Contains("rewardList0/countText: \"50\"", Screen);
        Tap("getSignInPrizeBtn");
        Engine.Tick(1);
        Assert.Equal(50, Play.redNum);
        Assert.Equal(1, Sign.signInDayTimes);
        Assert.Equal(1, Page<UISignInPage>().rewardList[0].finishMask.alpha);
        Assert.DoesNotContain("getSignInPrizeBtn [tap]", Screen);
    }

    [Fact]
    public void SecondClaimSameDayIsRefusedAndDay7Wraps()
    {
        EndGuide();
        Restart();
        Tap("funBox/signInBtn");
        Tap("getSignInPrizeBtn");
        // A second claim is made through Click, since the button no longer shows as tappable; it
        // is refused with a tip and pays nothing.
        Click(Page<UISignInPage>().getSignInPrizeBtn);
        Engine.Tick(1);
        Assert.Contains("tipTF: \"今日已领取\"", Screen);
        Assert.Equal(50, Play.redNum);
        // Day 7 with a stamp one day older: the next claim wraps the count to 1 and pays day one's
        // 50 again.
        Sign.signInDayTimes = 7;
        Sign.lastSignInTimestamp -= 86400;
        Tap("UISignInPage/closeBtn");
        Tap("funBox/signInBtn");
        Tap("getSignInPrizeBtn");
        Engine.Tick(1);
        Assert.Equal(100, Play.redNum);
        Assert.Equal(1, Sign.signInDayTimes);
    }

    // Online rewards: a reached tier's claim (ad) pays its video reward; close refreshes the red dot.
    [Fact]
    public void OnlineRewards()
    {
        // With today already claimed and no online tier reached, the red dot starts hidden.
        Sign.lastSignInTimestamp = Helper.GetNowTimestamp();
        SignInCtro.Save();
        EndGuide();
        Restart();
        Assert.False(Dot.activeSelf);
        Engine.Tick(60);
        Tap("funBox/signInBtn");
        Assert.InRange(Page<UISignInPage>().pro.fillAmount, 0.14f, 0.15f);
        Tap("UISignInPage/closeBtn");
        Assert.True(Dot.activeSelf);
        Tap("funBox/signInBtn");
        Tap("getOnlinePrizeBtn");
        Engine.Tick(1);
        Assert.Equal(100, Play.redNum);
        Tap("UISignInPage/closeBtn");
        Assert.False(Dot.activeSelf);
    }

    [Fact]
    public void OnlineTierNeedsItsSecondsAndEndsAfterFour()
    {
        EndGuide();
        Restart();
        Tap("funBox/signInBtn");
        var btn = Page<UISignInPage>().getOnlinePrizeBtn;
        Sign.getOnlineGrade = 1;
        // Tier 1 needs 180 online seconds: 179 is refused, while 180 pays 200 red coins and moves
        // the grade to 2.
        Sign.onlineTimes = 179;
        Click(btn);
        Assert.Equal(1, Sign.getOnlineGrade);
        Sign.onlineTimes = 180;
        Click(btn);
        Engine.Tick(1);
        Assert.Equal(200, Play.redNum);
        Assert.Equal(2, Sign.getOnlineGrade);
        // Grade 4 means all four tiers have been taken.
        Sign.getOnlineGrade = 4;
        Click(btn);
        Assert.Contains("tipTF: \"今日奖励已全部领取\"", Screen);
    }

    [Fact]
    public void YesterdayStampsStartANewDay()
    {
        // Both stamps are a day old, so the start resets the grade and the online seconds. The
        // next claim is the third day's, 80 red coins, and once it is claimed RefreshData keeps
        // the grade.
        Sign.lastSignInTimestamp = Sign.onlineTimestamp = Helper.GetNowTimestamp() - 86400;
        Sign.signInDayTimes = 2;
        Sign.onlineTimes = 500;
        Sign.getOnlineGrade = 3;
        SignInCtro.Save();
        EndGuide();
        Restart();
        var ctro = CSingleton<SignInCtro>.Instance;
        Assert.True(ctro.IsNewDay());
        Assert.Equal(0, Sign.getOnlineGrade);
        Assert.InRange(Sign.onlineTimes, 0, 2);
        Tap("funBox/signInBtn");
        Tap("getSignInPrizeBtn");
        Engine.Tick(1);
        Assert.Equal(80, Play.redNum);
        Assert.False(ctro.IsNewDay());
        Sign.getOnlineGrade = 3;
        ctro.RefreshData();
        Assert.Equal(3, Sign.getOnlineGrade);
    }
}
