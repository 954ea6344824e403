using BayatGames.SaveGamePro;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the player's farm, balances and catalog, saved to PlayData.dat.
/// </summary>
public class MainPlayManager : CSingleton<MainPlayManager>
{
    /// <summary>
    /// Shared by every caller; ForChu replaces this whole object when a save exists, so references
    /// taken before loading point to the defaults.
    /// </summary>
    public static PlayData playData = new PlayData();

    /// <summary>
    /// Holds the player's balances, farm equipment and the vegetable, food, customer and assistant
    /// catalogs in one static PlayData. ForChu swaps in the object loaded from PlayData.dat, and
    /// SavePlayData writes it back. AddRew is the single place rewards and spending change the
    /// balances; it animates the main page counter, broadcasts a change event and saves.
    /// VegChangeData asks GameManager to rebuild its vegetable, food and customer dictionaries.
    /// </summary>
    public void ForChu()
    {
        PlayData forChuData = SaveGame.Load<PlayData>("PlayData.dat");
        if (forChuData != null)
        {
            playData = forChuData;
        }
    }

    public static void SavePlayData()
    {
        SaveGame.Save<PlayData>("PlayData.dat", playData);
    }

    /// <summary>
    /// Pays a reward (a negative num spends), plays the main page counter and saves.
    /// </summary>
    public void AddRew(RewData rew)
    {
        MainPage page = UIManager.Instance.GetBase<MainPage>();
        // Types without a case here (Veg, Share) change no balance, but the data is still saved.
        switch (rew.type)
        {
            case RewType.Gold:
                // Arguments are evaluated left to right, so the old value goes in before += stores
                // and returns the new one. For example, coin 100 and num -30 pass 100, then 70.
                page.RunNumber(rew.type, playData.coin, playData.coin += rew.num);
                EventSystem.Broadcast(EventID.goldAdd);
                break;
            case RewType.Red:
                page.RunNumber(rew.type, playData.redNum, playData.redNum += rew.num);
                EventSystem.Broadcast(EventID.redAdd);
                break;
            case RewType.Star:
                page.RunNumber(rew.type, playData.starNum, playData.starNum += rew.num);
                EventSystem.Broadcast(EventID.starAdd);
                break;
            case RewType.Pig:
                // The deposit was already added by PiggyBankData; only the counter plays up to it.
                int deposit = PiggyBankData.Instance.pigData.deposit;
                // For example, a deposit that is now 50 after adding 5 makes the counter run from
                // 45 to 50.
                page.RunNumber(rew.type, deposit - rew.num, deposit);
                break;
        }
        SavePlayData();
    }

    public void VegChangeData()
    {
        CSingleton<GameManager>.Instance.RefreshVegDic();
        CSingleton<GameManager>.Instance.RefreshFoodDic();
        CSingleton<GameManager>.Instance.RefreshCustomerDic();
    }
}

public class PlayData
{
    /// <summary>
    /// A fresh game starts with 100 coins.
    /// </summary>
    public float coin = 100;
    public float redNum;
    public float starNum;
    public float shareRed;
    public int starIndex = 1;
    public int goldIndex = 1;
    public int solicitTimes = 15;
    /// <summary>
    /// Set to the game time at the moment the PlayData object is created.
    /// </summary>
    public DateTime solicitLockTime = GameClock.GetGameTime;
    public int waterTimes = 20;
    public int lockPlotIndex;
    public int upVegTimes;
    public int videoNum;
    public int standNum;
    public Dictionary<EquipType, VegPlotData> plotDic = new Dictionary<EquipType, VegPlotData>();
    public Dictionary<EquipType, EquipBaseData> equipDic = new Dictionary<EquipType, EquipBaseData>();
    public Dictionary<EquipType, List<EquipBaseData>> equipBuyDic = new Dictionary<EquipType, List<EquipBaseData>>();
    public Dictionary<int, AssistData> assistDic = new Dictionary<int, AssistData>();
    public Dictionary<string, VegData> vegDic = new Dictionary<string, VegData>();
    public Dictionary<string, FoodData> foodDic = new Dictionary<string, FoodData>();
    public Dictionary<int, CustomerData> customerDic = new Dictionary<int, CustomerData>();
    public Dictionary<int, ShearData> shearDic = new Dictionary<int, ShearData>();
    public List<string> unLockVegList = new List<string>();
}
