using BayatGames.SaveGamePro;

/// <summary>
/// Holds the cash-out progress and won vouchers, saved to RedWithdrawData.dat.
/// </summary>
public class RedWithdrawData : CSingleton<RedWithdrawData>
{
    public RedData redData = new RedData();

    public void ForChu()
    {
        RedData forChuData = SaveGame.Load<RedData>("RedWithdrawData.dat");
        if (forChuData != null)
        {
            redData = forChuData;
        }
    }

    /// <summary>
    /// Past a full bar a voucher is won and the part over 1 is kept as progress and extraValue.
    /// </summary>
    public void UpdateVoucherPro(float add)
    {
        redData.voucherPro += add;
        if (redData.voucherPro >= 1)
        {
            redData.voucher++;
            redData.voucherPro -= 1;
            ConfigMgr.Instance.extraValue = redData.voucherPro;
        }
        SaveGame.Save<RedData>("RedWithdrawData.dat", redData);
    }
}

public class RedData
{
    public int voucher;
    public float voucherPro;
}
