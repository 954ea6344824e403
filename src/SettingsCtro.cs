using BayatGames.SaveGamePro;

/// <summary>
/// Holds the vibration and sound-effect switches, read from SettingsData.dat.
/// </summary>
public class SettingsCtro : CSingleton<SettingsCtro>
{
    public static SettingsData settingsData = new SettingsData();

    public void ForChu()
    {
        SettingsData forChuData = SaveGame.Load<SettingsData>("SettingsData.dat");
        if (forChuData != null)
        {
            settingsData = forChuData;
        }
    }
}

public class SettingsData
{
    public bool Shake = true;
    public bool SoundEffect = true;
}
