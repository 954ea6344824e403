/*
 * Fills one vegetable entry with its name, saved stock in kg, icon at native size, and a line
 * giving how much of it one food portion needs.
 */
using UnityEngine;
using UnityEngine.UI;

public class VegItem : MonoBehaviour
{
    public Image icon;
    public Text nameText;
    public Text count;
    public Text describe;
    private VegData vegData;
    public void Init(EasyExcelGenerated.VegConfig config)
    {
        vegData = MainPlayManager.playData.vegDic[config.Id];
        nameText.text = config.Name;
        count.text = vegData.vegNum + "kg";
        icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        icon.SetNativeSize();
        // The food is looked up by vegetable id; its first CostVegNum value is the amount shown.
        EasyExcelGenerated.FoodConfig fc= CSingleton<StaticData>.Instance.foodDicByVid[config.Id];
        describe.text = fc.CostVegNum[0] + "kg" + config.Name + ",可制作1份" + fc.Name;
    }
}
