/*
 * Wraps the ClockStone AudioController for the game. It sets the "music" and "sound" category
 * volumes from on/off settings and resolves logical sound names through MusicInfo rows in
 * StaticData. It also remembers the last requested background track so ChangeBGM does not restart
 * it. Init reads CenterManager.centerData, while Play checks SettingsCtro.settingsData, so the two
 * paths are gated by different settings objects.
 */
using ClockStone;
using UnityEngine;
using Util;
public class AudioManager : CSingleton<AudioManager> {

    /// <summary>
    /// 当前BGM
    /// </summary>
    private string nowBGM;
    

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
		// Volume is all or nothing: 100 when enabled and 0 when disabled. No intermediate level is
		// set here.
		if (CenterManager.centerData.openBg) {
            AudioController.GetCategory("music").Volume = 100;
        } else {
            AudioController.GetCategory("music").Volume = 0;
        }
        if(CenterManager.centerData.openSound) {
            AudioController.GetCategory("sound").Volume = 100;
        } else {
            AudioController.GetCategory("sound").Volume = 0;
        }
    }
    
    /// <summary>
    /// 停止所有背景音
    /// </summary>
    public void StopMusic()
    {
        AudioController.GetCategory("music").Volume = 0;
    }

    /// <summary>
    /// 音效播放
    /// </summary>
    /// <param name="name"></param>
    public void Play(string name)
    {
        // With sound effects switched off, the call returns before any table lookup or playback.
        if(!SettingsCtro.settingsData.SoundEffect)
        {
            return;
        }

        // A MusicInfo row maps the logical name to a file name and a per-clip volume. Without a
        // row, the name itself goes to AudioController unchanged.
        EasyExcelGenerated.MusicInfo data = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.MusicInfo>(name);

        if (data != null)
        {
            AudioObject ao = AudioController.Play(data.Filename);
            if (ao != null)
                ao.volume = data.Volume;
        }
        else
        {
            AudioController.Play(name);
        }
    }

    public void StopSound(string name)
    {
        AudioController.Stop(name);
    }

    public void BtClick()
    {
        Play(Const.Tap);
    }

    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="name"></param>
    public void PlayMusic(string name)
    {
        // Uses the same row-or-fallback lookup as Play, with the music call and a fixed volume
        // argument of 1. The music setting is not checked here.
        EasyExcelGenerated.MusicInfo data = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.MusicInfo>(name);

        if (data != null)
        {
            AudioObject ao = AudioController.PlayMusic(data.Filename, 1f);
            if (ao != null)
                ao.volume = data.Volume;
        }
        else
        {
            AudioController.PlayMusic(name, 1f);
        }
    }
    /// <summary>
    /// 切换背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void ChangeBGM(string name)
    {
        // Repeating the current name does nothing. For example, two ChangeBGM(Background_Music)
        // calls start the track once.
        if (nowBGM == name)
        {
            return;
        }

        PlayMusic(name);
        // This records the requested name whether or not a MusicInfo row was found.
        nowBGM = name;
    }

}
