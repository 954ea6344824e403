/// <summary>
/// Rolls the envelope's cash-progress step and pig bonus from GlobalConfig.
/// </summary>
public class ConfigMgr : CSingleton<ConfigMgr>
{
    /// <summary>
    /// 进度超过 1 的部分
    /// </summary>
    public float extraValue;

    public float GetVoucherPro()
    {
        float[] val = CSingleton<StaticData>.Instance.GetGlobal("VOUCHER_PRO");
        return UnityEngine.Random.Range(val[0], val[1]);
    }

    /// <summary>
    /// PIG_ICON = [chance, min, max]: 0, or with that chance a whole bonus in [min, max].
    /// </summary>
    public int GetPigIcon()
    {
        float[] val = CSingleton<StaticData>.Instance.GetGlobal("PIG_ICON");
        return UnityEngine.Random.Range(0f, 1f) < val[0] ? UnityEngine.Random.Range((int)val[1], (int)val[2] + 1) : 0;
    }
}
