/*
 * Checks the login bridge, its other calls, and that each save written during play comes back
 * after Restart. Login reads the account from the WECHAT_ACCOUNT variable as a name, an avatar url
 * and a user id joined by '#'. The save tests change state through taps or direct calls, then
 * restart and read it back from screen text and the loaded data.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class WeChatSaveTests : GameTest
{
    // WeChat login saves name, id and avatar; the main and player pages show them.
    [Fact]
    public void WeChatLogin()
    {
        EndGuide();
        Restart();
        string png = Path.Combine(saveDir, "a.png");
        // The avatar file written here loads as a 4 by 3 texture on both the player and main pages
        // after restart.
        File.WriteAllBytes(png, new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 4, 0, 0, 0, 3 });
        Environment.SetEnvironmentVariable("WECHAT_ACCOUNT", "阿明#file://" + png + "#u42");
        bool ok = false;
        WeChatContral.Instance.Login(b => ok = b);
        Engine.Tick(1);
        Assert.True(ok && LoadCtro.loadData.isLogin);
        Restart();
        Tap("funBox/playerInfoBtn");
        Assert.Contains("PlayerInfoPage/nameTF: \"阿明\"", Screen);
        Assert.Contains("PlayerInfoPage/idTF: \"u42\"", Screen);
        Assert.Equal(4, Page<PlayerInfoPage>().touImg.sprite.texture.width);
        Assert.Equal(3, Page<MainPage>().touImg.sprite.texture.height);
    }

    [Fact]
    public void BridgeCallsAnswer()
    {
        Restart();
        int n = 0;
        // Each of the five callbacks adds one when it runs, PushCoins only on true, so n must
        // reach 5.
        WeChatContral.Instance.PushCoins(5, 2, b => n += b ? 1 : 0);
        WeChatContral.Instance.PushHbSpeed(() => n++, null);
        WeChatContral.Instance.WithdrawHistory(m => n++, null);
        WeChatContral.Instance.NiMing(m => n++);
        WeChatContral.Instance.Share(m => n++);
        Assert.Equal(5, n);
        Assert.Contains("微信_提交兑换币成功回调:ok", Logged(WeChatContral.Instance.PushLevel));
    }

    // Saves written during play are read back by the next start.
    [Fact]
    public void SavesAreReadBack()
    {
        EndGuide();
        Restart();
        // Eight solicit taps and one sign-in prize; after restart the first-run flag is off and
        // the counts and red money come back.
        for (int i = 0; i < 8; i++) Tap("SolicitCtro/solicitBtn");
        Tap("funBox/signInBtn");
        Tap("getSignInPrizeBtn");
        Engine.Tick(1);
        Restart();
        Assert.False(MainGame.m_this.isFir);
        Assert.Contains("SolicitCtro/timesTF: \"x14\"", Screen);
        Assert.Contains("MainPage/redTF: \"50\"", Screen);
        Assert.Contains("MainTaskPage/proTF: \"1/1\"", Screen);
        Assert.Equal(1, DayTaskAchiCtro.dayTaskAchiData.dayDic[DayTaskAndAchiType.EntertainGuests]);
        Assert.Equal(1, SignInCtro.signInData.signInDayTimes);
    }

    [Fact]
    public void OtherSaveFilesAreReadBack()
    {
        Restart();
        EndGuide();
        CSingleton<ClockInCtro>.Instance.MainSmallBellClick();
        // Progress of 1.5 passes full, so the main withdraw marker shows after restart.
        RedWithdrawData.Instance.UpdateVoucherPro(1.5f);
        PiggyBankData.Instance.UpdatePiggyBank(30);
        RunLightCtro.runLight.order = 3;
        CSingleton<RunLightCtro>.Instance.ResetData();
        // The RunLight and Load data are saved by explicit calls before the restart reads them.
        RunLightCtro.Save();
        LoadCtro.loadData.name = "阿明";
        LoadCtro.Save();
        Restart();
        Assert.Equal(1, CenterManager.centerData.loginTimes);
        Assert.DoesNotContain("UIGuidePanel", Screen);
        Assert.Equal(1, ClockInCtro.clockInData.bellTimes);
        Assert.True(Page<MainPage>().tiObj.activeSelf);
        Assert.Contains("MainPage/pigTF: \"30\"", Screen);
        Assert.Contains("orderList2/nameTF: \"南瓜\"", Screen);
        Assert.Equal("阿明", Page<PlayerInfoPage>().nameTF.text);
    }
}
