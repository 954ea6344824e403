/*
 * Compact requirement widget used by MainOrder. It uses the same progress logic as the order page
 * rows but has no button, and isFinish marks a met target.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class OrderItemScript : MonoBehaviour
{
    public int itemIndex;
    int maxNum;
    VegConfig config;
    public Image vegImg;
    public Image pro;
    public Text proTF;
    public bool isFinish;
    public Text nameTF;
    public void Init(string vegId, int num)
    {
        isFinish = false;
        config = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegId);
        maxNum = num;
        vegImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegImg.SetNativeSize();
        nameTF.text = config.Name;
        // A target that is met or exceeded shows a full bar and clamps the text to target/target;
        // otherwise the bar shows the float ratio of count to target.
        if (RunLightCtro.runLight.vegDic[config.Id] >= maxNum)
        {
            pro.fillAmount = 1;
            proTF.text = maxNum + "/" + maxNum;
            isFinish = true;
        }
        else
        {
            pro.fillAmount = (float)RunLightCtro.runLight.vegDic[config.Id] / maxNum;
            proTF.text = RunLightCtro.runLight.vegDic[config.Id] + "/" + maxNum;
            isFinish = false;
        }
    }
}
