/*
 * Keeps one PigData in memory: ForChu swaps in the saved copy when the file loads, and each
 * UpdatePiggyBank call adds to it and to today's PigMoneyData total, then writes the file.
 */
using BayatGames.SaveGamePro;

/// <summary>
/// Holds the piggy bank deposit, saved to PiggyBankData.dat.
/// </summary>
public class PiggyBankData : CSingleton<PiggyBankData>
{
    public PigData pigData = new PigData();

    public void ForChu()
    {
        PigData forChuData = SaveGame.Load<PigData>("PiggyBankData.dat");
        if (forChuData != null)
        {
            pigData = forChuData;
        }
    }

    public void UpdatePiggyBank(int num)
    {
        pigData.deposit += num;
        PigMoneyData.instance.TodayDayPigMoney += num;
        SaveGame.Save<PigData>("PiggyBankData.dat", pigData);
    }
}

public class PigData
{
    public int deposit;
}
