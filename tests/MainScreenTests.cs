using UnityEngine;
using Xunit;

public class MainScreenTests : GameTest
{
    // Job 1: start seeds a new save, shows the balances, and a second start loads the save.
    [Fact]
    public void StartSeedsThenLoadsTheSave()
    {
        Restart();
        Assert.True(MainGame.m_this.isFir);
        Assert.Contains("Canvas/MainPage/goldTF: \"100\"", Screen);
        Assert.Equal(4, Play.plotDic.Count);
        Play.coin = 150;
        MainPlayManager.SavePlayData();
        Restart();
        Assert.False(MainGame.m_this.isFir);
        Assert.Contains("Canvas/MainPage/goldTF: \"150\"", Screen);
    }
}
