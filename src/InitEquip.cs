using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>The scene's equipment, read by MainPage.InitData, and the scarecrow.</summary>
public class InitEquip : MonoSingleton<InitEquip>
{
    public List<EquipBase> equips;
    public Button scarecrowBt;

    void Awake()
    {
        scarecrowBt.onClick.AddListener(CSingleton<GameManager>.Instance.OnScarecrowBtnClick);
    }
}
