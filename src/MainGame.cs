/*
 * Start-up entry point. Awake notes whether a PlayData save exists, loads the config tables and
 * atlases, then has each data singleton load its save file. After that it starts the audio and the
 * background music, initialises the web request helper, and opens the main page last, once
 * everything it reads is in place.
 */
using BayatGames.SaveGamePro;
using UnityEngine;

/// <summary>
/// 游戏入口：加载配置表、图集、存档、声音，然后打开主界面
/// </summary>
public class MainGame : MonoBehaviour
{
    public static MainGame m_this;
    public bool isFir;

    void Awake()
    {
        m_this = this;
        // This check runs before MainPlayManager.ForChu loads the same file, so isFir is true only
        // when PlayData.dat has no saved data yet.
        isFir = SaveGame.Load<PlayData>("PlayData.dat") == null;
        CSingleton<StaticData>.Instance.InitInfo();
        CSingleton<AtlasManager>.Instance.Init();
        CSingleton<MainPlayManager>.Instance.ForChu();
        CSingleton<CenterManager>.Instance.ForChu();
        CSingleton<SettingsCtro>.Instance.ForChu();
        CSingleton<GuideCtro>.Instance.ForChu();
        CSingleton<LoadCtro>.Instance.ForChu();
        CSingleton<TaskCtro>.Instance.ForChu();
        CSingleton<DayTaskAchiCtro>.Instance.ForChu();
        CSingleton<ClockInCtro>.Instance.ForChu();
        CSingleton<RedWithdrawData>.Instance.ForChu();
        CSingleton<PiggyBankData>.Instance.ForChu();
        CSingleton<RunLightCtro>.Instance.ForChu();
        CSingleton<SignInCtro>.Instance.ForChu();
        // Audio must be initialised before ChangeBGM can start the background track.
        CSingleton<AudioManager>.Instance.Init();
        CSingleton<AudioManager>.Instance.ChangeBGM(Const.Background_Music);
        MUniRxWWWRequest.AutoInit();
        UIManager.Instance.Show<MainPage>();
    }
}
