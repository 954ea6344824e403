/*
 * Drives the order sidebar, the order page and its light wheel through taps and simulated time,
 * then checks screen text, saved run state and logs. Plant, Reap and Claim chain taps through a
 * plot, a row button and the envelope that a harvest can open. Spin fixes the wheel's draw by
 * seeding UnityEngine.Random: it maps the first roll of a seed to a slot, reseeds, then taps
 * start, so the game's own draw sees that same roll. Slot maps a 0–99 roll onto the cumulative
 * Power weights of order config 1, and Lit reads which light ended up on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class OrderTests : GameTest
{
    static RunLightData RL => RunLightCtro.runLight;
    static OrderPage OP => Page<OrderPage>();
    static string Tip => TipScript.mThis.tipTF.text;

    /// <summary>
    /// Takes the normal claim on an open envelope, then ticks a second so the claim completes
    /// before the caller goes on.
    /// </summary>
    static void Claim() { Tap("RedPage/one/norBt"); Tap("RedPage/two/getBt"); Engine.Tick(1); }

    static void Plant(int plot, int row)
    {
        Tap($"equips{plot}/plotBt");
        Tap("rowBts" + row);
        // Planting can open an envelope; it is cleared here so callers never continue with an
        // envelope page open.
        if (Page<RedPage>().isOpen) Claim();
    }

    static void Reap(int plot) { Tap($"equips{plot}/plotBt"); Claim(); }

    static void ShowOrderPage() { UIManager.Instance.Show<OrderPage>(); Engine.Tick(0.1f); }

    // One spin from Power row 1 with the seed; gives the slot the roll should pick.
    static int Spin(int seed)
    {
        // The tests show spins left as order minus runIndex (order 2 with runIndex 1 shows 次数:1),
        // so these values leave at least one spin.
        RL.runIndex = 1;
        RL.order = Math.Max(RL.order, 2);
        Random.InitState(seed);
        int slot = Slot(Random.Range(0, 100));
        // Reseeding makes the game's draw on start see the same first roll that was just mapped to
        // a slot; ten seconds let the light finish running.
        Random.InitState(seed);
        Tap("runLight/startBt");
        Engine.Tick(10);
        return slot;
    }

    static void Spin(Func<int, bool> pick) =>
        Spin(Enumerable.Range(0, 999).First(s => { Random.InitState(s); return pick(Slot(Random.Range(0, 100))); }));

    static int Slot(int roll)
    {
        var p = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.OrderConfig>(1).Power;
        int i = 0;
        // Walks the running sum of weights until it passes the roll: with weights 30, 50, 20 and
        // roll 45, sum 30 is not above 45, so i becomes 1 and sum 80, which ends the loop with
        // slot 1. A roll equal to a sum belongs to the next slot.
        for (int sum = p[0]; roll >= sum; sum += p[++i]) { }
        return i;
    }

    /// <summary>
    /// Gives -1 when no light is on.
    /// </summary>
    static int Lit => OP.runLight.lightList.FindIndex(l => l.light.activeSelf);

    // Order sidebar shows progress; a full order completes on tap and opens the order page.
    [Fact]
    public void OrderSidebar()
    {
        Restart();
        EndGuide();
        Plant(0, 0);
        Plant(1, 1);
        // Fifteen seconds ripen rows 0 and 1; row 2 below gets twenty. The red dot stays off until
        // all three rows read 1/1.
        Engine.Tick(15);
        Reap(0);
        Assert.Contains("MainOrder/orderList0/proTF: \"1/1\"", Screen);
        Assert.False(RunLightCtro.mainOrder.red.activeSelf);
        Reap(1);
        Assert.Contains("MainOrder/orderList1/proTF: \"1/1\"", Screen);
        Assert.False(RunLightCtro.mainOrder.red.activeSelf);
        Plant(0, 2);
        Engine.Tick(20);
        Reap(0);
        Assert.Contains("MainOrder/orderList2/proTF: \"1/1\"", Screen);
        Assert.True(RunLightCtro.mainOrder.red.activeSelf);
        // Completing order 1 moves to order 2, sets vegetable 1's order count back to 0, shows new
        // targets such as 0/2, counts a promotion for the day and opens the order page; the
        // restart checks that order and count were saved.
        Tap("MainOrder/getBt");
        Assert.Equal(2, RL.order);
        Assert.Equal(0, RL.vegDic["1"]);
        Assert.Contains("MainOrder/orderList0/proTF: \"0/2\"", Screen);
        Assert.Contains("MainOrder/orderList2/nameTF: \"土豆\"", Screen);
        Assert.Equal(1, DayTaskAchiCtro.dayTaskAchiData.dayDic[DayTaskAndAchiType.PromotedCount]);
        Assert.True(OP.gameObject.activeSelf);
        Restart();
        Assert.Equal((2, 0), (RL.order, RL.vegDic["1"]));
    }

    [Fact]
    public void SidebarCountsHarvestsOnlyAfterGuide()
    {
        Restart();
        Plant(0, 0);
        Engine.Tick(10);
        Reap(0);
        Assert.Equal(5, Play.vegDic["1"].vegNum);
        // Before the guide ends, a harvest still stocks five of vegetable 1 but does not advance
        // the order.
        Assert.Contains("MainOrder/orderList0/proTF: \"0/1\"", Screen);
        EndGuide();
        Plant(0, 0);
        Engine.Tick(10);
        Reap(0);
        Assert.Contains("MainOrder/orderList0/proTF: \"1/1\"", Screen);
    }

    // Order page rows, go button, add button, finished count and close.
    [Fact]
    public void OrderPageRowsAddGoAndClose()
    {
        Restart();
        EndGuide();
        // The order count is set directly, so row 0 shows finished with its go button hidden.
        RL.vegDic["1"] = 1;
        ShowOrderPage();
        Assert.True(OP.orderList[0].finishImg.activeSelf);
        Assert.False(OP.orderList[0].goBt.gameObject.activeSelf);
        Assert.Contains("OrderPage/orderList1/proTF: \"0/1\"", Screen);
        Assert.Contains("OrderPage/orderList2/nameTF: \"土豆\"", Screen);
        Assert.Contains("OrderPage/numTF: \"0\"", Screen);
        // The add button moves to the next order without completing its rows, raises the finished
        // count to 1 and gives one spin.
        Tap("OrderPage/addBt");
        Assert.Equal(2, RL.order);
        Assert.Contains("OrderPage/numTF: \"1\"", Screen);
        Assert.Contains("OrderPage/orderList0/proTF: \"0/2\"", Screen);
        Assert.Contains("runLight/timeTF: \"次数:1\"", Screen);
        // Go on row 1 records vegetable 2 for the order guide and closes the page.
        Tap("OrderPage/orderList1/goBt");
        Assert.Equal("2", OP.guideVegId);
        Assert.Equal(WeakType.Order, MonoSingleton<UIGuidePanel>.Instance.curWeak);
        Assert.False(OP.gameObject.activeSelf);
        ShowOrderPage();
        Tap("OrderPage/closeBt");
        Assert.False(OP.gameObject.activeSelf);
    }

    [Fact]
    public void LastOrderFallsBackToLastRow()
    {
        Restart();
        EndGuide();
        string log = Logged(() =>
        {
            // Starting at order 3 with all three targets met, getBt moves to order 4, where row 2
            // asks for one 南瓜; the add button then reaches order 5 with four finished. The log
            // must hold no error through these later orders.
            RL.order = 3;
            CSingleton<RunLightCtro>.Instance.ResetData();
            RL.vegDic["2"] = RL.vegDic["3"] = 2;
            RL.vegDic["4"] = 1;
            RunLightCtro.mainOrder.InitData();
            Tap("MainOrder/getBt");
            Assert.Equal(4, RL.order);
            Assert.Contains("MainOrder/orderList2/proTF: \"0/1\"", Screen);
            Assert.Contains("MainOrder/orderList2/nameTF: \"南瓜\"", Screen);
            Tap("OrderPage/addBt");
            Assert.Equal(5, RL.order);
            Assert.Contains("OrderPage/numTF: \"4\"", Screen);
            Assert.Contains("OrderPage/orderList0/proTF: \"0/2\"", Screen);
        });
        Assert.DoesNotContain("[Error]", log);
    }

    // A spin plays the ad, runs the light and lands on a red-envelope slot.
    [Fact]
    public void WheelSpin()
    {
        Restart();
        EndGuide();
        ShowOrderPage();
        Tap("OrderPage/addBt");
        // Picks a seed whose slot is type 0; the spin must play the draw ad and open an order
        // envelope in the Open state worth 300 to 500.
        Assert.Contains("ShowRwAd(dddzp_cj_video)", Logged(() => Spin(i => OP.runLight.lightList[i].type == 0)));
        Assert.Equal(2, RL.runIndex);
        Assert.Contains("runLight/timeTF: \"次数:0\"", Screen);
        var red = Page<RedPage>();
        Assert.True(red.isOpen);
        Assert.Equal(RedIn.Order, red.redIn);
        Assert.Equal(RedState.Open, red.state);
        Assert.InRange(float.Parse(red.monTF.text), 300, 500);
    }

    [Fact]
    public void WheelRefusesWithoutSpinsOrWhileRunning()
    {
        Restart();
        EndGuide();
        ShowOrderPage();
        // With order 1 and runIndex 1 no spin is left, so the tap only shows a tip and leaves
        // runIndex unchanged.
        Tap("runLight/startBt");
        Assert.Equal("暂无抽奖机会", Tip);
        Assert.Equal(1, RL.runIndex);
        RL.order = 3;
        // Order 3 gives two spins, but the second tap comes while the first is still running and
        // is refused, so runIndex rises only once.
        Tap("runLight/startBt");
        Tap("runLight/startBt");
        Assert.Equal("请稍后操作", Tip);
        Assert.Equal(2, RL.runIndex);
    }

    [Fact]
    public void WheelDrawFollowsPowerWeights()
    {
        Restart();
        EndGuide();
        ShowOrderPage();
        var w = Wechat.Instance;
        // When logged in, a non-envelope slot sends a withdraw request carrying its config key
        // instead of failing on login.
        LoadCtro.loadData.isLogin = true;
        for (int seed = 0; seed < 6; seed++)
        {
            // Each seed starts with no envelope and no requests, so the checks see only this spin.
            Page<RedPage>().RedHide();
            w.withdrawRequests.Clear();
            int slot = Spin(seed);
            Assert.Equal(slot, Lit);
            var item = OP.runLight.lightList[slot];
            Assert.Equal(item.type == 0, Page<RedPage>().isOpen);
            Assert.Equal(item.type == 0 ? new string[0] : new[] { item.config.Key }, w.withdrawRequests);
        }
    }

    [Fact]
    public void WithdrawReplies()
    {
        Restart();
        EndGuide();
        ShowOrderPage();
        var w = Wechat.Instance;
        // Slot 1 sends withdraw requests later; without a login it tips 登陆失败 and sends nothing.
        Spin(i => i == 1);
        Assert.Equal("登陆失败", Tip);
        Assert.Empty(w.withdrawRequests);
        string png = Path.Combine(saveDir, "a.png");
        File.WriteAllText(png, "");
        // The account variable holds a display name, an avatar url and a user id joined by '#';
        // the login on the next spin reads it.
        Environment.SetEnvironmentVariable("WECHAT_ACCOUNT", "小明#file://" + png + "#u7");
        // Reply 1 counts as success: the login is stored, a success tip and a 0.3 yuan page show,
        // and tixian becomes 1.
        w.withdrawReply = "1";
        Spin(i => i == 1);
        Assert.True(LoadCtro.loadData.isLogin);
        Assert.Equal("u7", LoadCtro.loadData.userId);
        Assert.Equal("提现成功，请留意微信信息！", Tip);
        Assert.Contains("CashSucPage/numTF: \"成功提现0.3元\"", Screen);
        Assert.Equal(1, RL.tixian);
        // Replies 402 and e209 both give the once-only tip, yet tixian still rises each time,
        // reaching 3.
        foreach (var r in new[] { "402", "e209" })
        {
            w.withdrawReply = r;
            Spin(i => i == 1);
            Assert.Equal("该额度只能提现1次!", Tip);
        }
        Assert.Equal(3, RL.tixian);
        w.withdrawReply = "214";
        Spin(i => i == 1);
        Assert.Equal("提现过于频繁，请稍后再试！", Tip);
        // Replies 214 and null give their own tips and leave tixian at 3; five requests in all,
        // since the first spin sent none.
        w.withdrawReply = null;
        Spin(i => i == 1);
        Assert.Equal("提现失败！", Tip);
        Assert.Equal(3, RL.tixian);
        Assert.Equal(5, w.withdrawRequests.Count);
    }

    // Wheel and order state is saved in RunLight.dat and read by the next start.
    [Fact]
    public void WheelStatePersists()
    {
        Restart();
        EndGuide();
        ShowOrderPage();
        Tap("OrderPage/addBt");
        Tap("OrderPage/addBt");
        // Two adds reach order 3 and the spin uses one chance, so after restart runIndex is 2 with
        // one spin left.
        Spin(i => OP.runLight.lightList[i].type == 0);
        Restart();
        Assert.Equal(3, RL.order);
        Assert.Equal(2, RL.runIndex);
        Assert.Contains("MainOrder/orderList2/nameTF: \"南瓜\"", Screen);
        ShowOrderPage();
        Assert.Contains("runLight/timeTF: \"次数:1\"", Screen);
    }
}
