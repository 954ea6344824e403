using System.Collections.Generic;

/// <summary>The scene's equipment, read by MainPage.InitData.</summary>
public class InitEquip : MonoSingleton<InitEquip>
{
    public List<EquipBase> equips;
}
