using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip line of the main screen: a text shown for about 2 s.
/// </summary>
public class TipScript : MonoBehaviour
{
    public static TipScript mThis;
    public Text tipTF;

    void Awake()
    {
        mThis = this;
        tipTF.gameObject.SetActive(false);
    }

    public void ShowTip(string s)
    {
        tipTF.text = s;
        tipTF.gameObject.SetActive(true);
        CancelInvoke("HideTip");
        Invoke("HideTip", 2);
    }

    public void ShowTipTwo(string s)
    {
        ShowTip(s);
    }

    void HideTip()
    {
        tipTF.gameObject.SetActive(false);
    }
}
