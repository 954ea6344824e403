/*
 * Exercises the envelope page from several entry points (harvest, air, food, order), the bubble
 * that opens one, and the missed-withdraw note. ShowAir opens an air envelope, waits a tick for
 * the amount text and returns it parsed, and later checks compare that value with the red money
 * paid. The tests follow the page from its first state, through open or normal claim, to get, and
 * read ad calls from the log.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RedTests : GameTest
{
    static RedPage Red => Page<RedPage>();

    static float ShowAir()
    {
        Red.ShowRed(RedIn.Air);
        // A tenth of a second lets the page fill monTF before it is read.
        Engine.Tick(0.1f);
        return float.Parse(Red.monTF.text);
    }

    // A harvest envelope shows its title and amount, opens with its ad and pays red coins and the crop.
    [Fact]
    public void EnvelopeOpenAndGet()
    {
        Restart();
        EndGuide();
        Red.ShowRed(RedIn.Veg, Play.vegDic["1"]);
        Engine.Tick(0.1f);
        Assert.Contains("RedPage/desTF: \"恭喜成功收获白菜!\"", Screen);
        // A harvest envelope is worth 50 to 150. Opening it plays gain_hb_video, and getting it
        // closes the page after a second and pays that amount plus five of the crop.
        float cur = float.Parse(Red.monTF.text);
        Assert.InRange(cur, 50, 150);
        Assert.Contains("ShowRwAd(gain_hb_video)", Logged(() => Tap("RedPage/one/openBt")));
        Assert.Equal(RedState.Open, Red.state);
        Assert.True(Red.redBox.activeSelf);
        Tap("RedPage/two/getBt");
        Engine.Tick(1);
        Assert.False(Red.isOpen);
        Assert.Equal(cur, Play.redNum);
        Assert.Equal(5, Play.vegDic["1"].vegNum);
        Assert.Contains("MainPage/redTF: \"" + cur + "\"", Screen);
    }

    [Fact]
    public void EnvelopeDuringAndAfterGuide()
    {
        Restart();
        // During the guide the envelope has no close button and opens without an ad; the guide
        // stays at step 1, and the withdraw button keeps the page open.
        ShowAir();
        Assert.False(Red.closeBt.gameObject.activeSelf);
        Assert.DoesNotContain("ShowRwAd", Logged(() => Tap("RedPage/one/openBt")));
        Assert.Equal(1, GuideCtro.guideData.guideIndex);
        Tap("RedPage/tiBt");
        Assert.True(Red.isOpen);
        Tap("RedPage/two/getBt");
        EndGuide();
        // After the guide, the air envelope plays bubble_hb_video, and the withdraw button closes
        // it and shows the withdraw page.
        ShowAir();
        Assert.True(Red.closeBt.gameObject.activeSelf);
        Assert.Contains("ShowRwAd(bubble_hb_video)", Logged(() => Tap("RedPage/one/openBt")));
        Tap("RedPage/tiBt");
        Assert.False(Red.isOpen);
        Assert.True(Page<WithdrawUI>().gameObject.activeSelf);
    }

    [Fact]
    public void NormalClaimPaysRateShare()
    {
        Restart();
        EndGuide();
        float cur = ShowAir();
        Assert.False(Red.proTF.gameObject.activeInHierarchy || Red.tiTF.gameObject.activeInHierarchy);
        Assert.False(Red.pigNumTF.gameObject.activeInHierarchy);
        Tap("RedPage/one/norBt");
        // The normal claim pays 0.3 of the amount and shows it truncated: 120.5 shows 36 and pays
        // 36.15.
        Assert.Equal(((int)(cur * 0.3f)).ToString(), Red.monTF.text);
        Assert.False(Red.redBox.activeSelf);
        Tap("RedPage/two/getBt");
        Engine.Tick(1);
        Assert.Equal(cur * 0.3f, Play.redNum, 3);
    }

    [Fact]
    public void VoucherProgressPastFull()
    {
        Restart();
        EndGuide();
        // Progress of 0.96 plus this envelope's share passes full, so voucher becomes 1 and an
        // extra line and the withdraw image show; the main page's withdraw marker appears only
        // after get.
        RedWithdrawData.Instance.redData.voucherPro = 0.96f;
        ShowAir();
        Assert.False(Page<MainPage>().tiObj.activeSelf);
        Tap("RedPage/one/openBt");
        Engine.Tick(3);
        Assert.Equal(1, RedWithdrawData.Instance.redData.voucher);
        Assert.StartsWith("额外+", Red.exTF.text);
        Assert.True(Red.exTF.gameObject.activeSelf);
        Assert.True(Red.tiImg.activeSelf);
        Tap("RedPage/two/getBt");
        Engine.Tick(1);
        Assert.True(Page<MainPage>().tiObj.activeSelf);
    }

    [Fact]
    public void SecondEnvelopeWhileOpenIsDropped()
    {
        Restart();
        EndGuide();
        Red.ShowRed(RedIn.Veg, Play.vegDic["1"]);
        Engine.Tick(0.1f);
        float cur = float.Parse(Red.monTF.text);
        bool aired = false;
        // While a harvest envelope is open, another harvest, an air and an order envelope are all
        // ignored: title, amount and state stay, voucher progress stays 0, the air callback never
        // runs, and only the first crop is paid.
        Red.ShowRed(RedIn.Veg, Play.vegDic["2"]);
        Red.AirOpenRed(RedIn.Air, () => aired = true);
        Red.OrderOpenRed(RedIn.Order);
        Assert.Equal(RedIn.Veg, Red.redIn);
        Assert.Equal("恭喜成功收获白菜!", Red.desTF.text);
        Assert.Equal(cur.ToString(), Red.monTF.text);
        Assert.Equal(RedState.Nor, Red.state);
        Assert.Equal(0, RedWithdrawData.Instance.redData.voucherPro);
        Tap("RedPage/one/openBt");
        Tap("RedPage/two/getBt");
        Engine.Tick(1);
        Assert.Equal(cur, Play.redNum);
        Assert.Equal((5, 0), (Play.vegDic["1"].vegNum, Play.vegDic["2"].vegNum));
        Assert.False(aired);
    }

    // The bubble drifts and bobs; a tap opens the bubble envelope; opening it, not another, hides the bubble.
    [Fact]
    public void Bubble()
    {
        Restart();
        EndGuide();
        var b = RedPaoScript.mThis;
        var t = b.buBt.transform.GetRectTransform();
        b.ShowBul(Vector2.zero);
        Engine.Tick(1);
        // After one second the bubble has drifted 50 to 100 left and moved off y 0; between 4.5
        // and 5.5 seconds it moves right.
        Assert.InRange(t.anchoredPosition.x, -100, -50);
        Assert.NotEqual(0, t.anchoredPosition.y);
        Engine.Tick(3.5f);
        float x = t.anchoredPosition.x;
        Engine.Tick(1);
        Assert.True(t.anchoredPosition.x > x);
        Tap("RedPaoScript/buBt");
        Tap("RedPage/closeBt");
        // A food envelope opened meanwhile leaves the bubble showing; only opening the bubble
        // envelope hides it.
        Red.ShowRed(RedIn.Food);
        Tap("RedPage/one/openBt");
        Tap("RedPage/two/getBt");
        Assert.True(b.buBt.gameObject.activeSelf);
        Tap("RedPaoScript/buBt");
        Assert.Equal("恭喜获得气泡红包", Red.desTF.text);
        Tap("RedPage/one/openBt");
        Assert.False(b.buBt.gameObject.activeSelf);
    }

    // The missed-withdraw note shows "+n"; closing runs the callback and hides it.
    [Fact]
    public void MissWithdrawNote()
    {
        Restart();
        bool sure = false;
        UIManager.Instance.Show<MissWithdrawUI>();
        // Shows +8, and closing runs the callback and hides the note.
        Page<MissWithdrawUI>().OnShow(8, () => sure = true);
        Engine.Tick(0.1f);
        Assert.Contains("MissWithdrawUI/txtComfort: \"+8\"", Screen);
        Tap("MissWithdrawUI/btnClose");
        Assert.True(sure);
        Assert.False(Page<MissWithdrawUI>().gameObject.activeSelf);
    }
}
