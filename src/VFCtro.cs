/// <summary>Main-screen effects: shown or hidden with the main page.</summary>
public class VFCtro : MonoSingleton<VFCtro>
{
    public void ShowMian(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
