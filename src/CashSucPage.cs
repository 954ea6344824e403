/*
 * Shows a popup after a successful cash withdrawal: OrderOpen writes the row's Num as a yuan
 * amount into the text, then shows the page.
 */
using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>提现成功页。</summary>
public class CashSucPage : UIBase
{
    public Text numTF;
    public Button closeBt;

    void Awake()
    {
        closeBt.onClick.AddListener(Hide);
    }

    public void OrderOpen(RunLightConfig c)
    {
        numTF.text = "成功提现" + c.Num + "元";
        Show();
    }
}
