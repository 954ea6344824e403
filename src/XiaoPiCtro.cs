/// <summary>Helper 1 on the farm: shown while that helper is unlocked.</summary>
public class XiaoPiCtro : MonoSingleton<XiaoPiCtro>
{
    public void InitPage()
    {
        gameObject.SetActive(!MainPlayManager.playData.assistDic[1].isLock);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
