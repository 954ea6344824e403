using BayatGames.SaveGamePro;

/// <summary>
/// Holds the tutorial state, saved to GuideData.dat.
/// </summary>
public class GuideCtro : CSingleton<GuideCtro>
{
    public static GuideData guideData = new GuideData();

    public void ForChu()
    {
        GuideData forChuData = SaveGame.Load<GuideData>("GuideData.dat");
        if (forChuData != null)
        {
            guideData = forChuData;
        }
    }

    public static void Save()
    {
        SaveGame.Save<GuideData>("GuideData.dat", guideData);
    }
}

public class GuideData
{
    public bool isGuided;
    /// <summary>
    /// 当前引导步骤（GuideConfig 列表下标）
    /// </summary>
    public int guideIndex;
}
