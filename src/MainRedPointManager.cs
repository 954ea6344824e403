using UnityEngine;

/// <summary>
/// Red dots of the main screen's buttons.
/// </summary>
public class MainRedPointManager : MonoSingleton<MainRedPointManager>
{
    public GameObject signInRed;

    public void AllRefresh()
    {
        RefreshRedPoint(RedPointType.SignIn, CSingleton<SignInCtro>.Instance.MainRefreshRedPoint());
    }

    public void RefreshRedPoint(RedPointType type, bool show)
    {
        signInRed.SetActive(show);
    }
}
