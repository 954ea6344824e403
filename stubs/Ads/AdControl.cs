// Stands in for the ads/analytics bridge (AdControl, AndroidHelper): nothing is shown, every call is logged, rewarded ads always reward.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class AdControl
{
    public static AdControl Instance = new AdControl();
    public static EcpmData curEcpm = new EcpmData();

    public void ShowRwAd(string adName, Action onRewarded)
    {
        Log(adName);
        onRewarded?.Invoke();
    }

    public void HideBanner() => Log();
    public void hideMessageAd() => Log();
    public void isFir() => Log();
    public void ShowBanner() => Log();
    public void showMessageAdWithDP() => Log();
    public void ShowPicDeal(string name) => Log(name);
    public void vibrate() => Log();
    public void UMDaySave(string key, string val) => Log(key + ", " + val);
    public void UMKeySave(string key, string val) => Log(key + ", " + val);
    public void UMParsSave(string key, string val) => Log(key + ", " + val);
    public void UMTimesSave(string key, string val = "") => Log(key + ", " + val);

    static void Log(string args = "", [CallerMemberName] string name = "") => Debug.Log("AdControl." + name + "(" + args + ")");
}

public class EcpmData
{
    public float ratio_cqg = 1, ratio_cgtx = 1;
}

public class AndroidHelper
{
    public static AndroidHelper mThis = new AndroidHelper();

    public void desGetEcpm() => Debug.Log("AndroidHelper.desGetEcpm()");
}
