/*
 * Sets up one flying reward icon from its RewData. Each reward type picks a sprite, native size
 * and scale, and the optional par object is shown only for cash-type rewards.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;


//红包奖励
public class RewItem : MonoBehaviour
{
    [SerializeField]
    public Image icon;

    public RewData data;
    public GameObject par;
    //初始化
    public void InitData(RewData d, VegConfig veg = null)
    {
        this.data = d;
        // par is optional; every branch checks it for null before use.
        if (par != null)
        {
            par.SetActive(false);
        }
        if (data.type == RewType.Veg)
        {
            icon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, veg.LastImg);
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
        else if (data.type == RewType.Pig)  //金猪
        {
            icon.sprite = Resources.Load<Sprite>("UI/yuanbao");
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        else if (data.type == RewType.Share) //现金
        {
            icon.sprite = Resources.Load<Sprite>("UI/icon_hongbao");
            icon.SetNativeSize();
            icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            if (par != null)
            {
                par.SetActive(true);
            }
        }
        else
        {
            // Gold uses the coin sprite with no par. Every other remaining type uses the envelope
            // sprite with par shown.
            if (par != null)
            {
                par.SetActive(data.type != RewType.Gold);
            }
            icon.sprite = Resources.Load<Sprite>("UI/" + (data.type == RewType.Gold ? "icon_jinqian" : "icon_hongbao"));
            icon.SetNativeSize();
            icon.transform.localScale = Vector3.one;
        }
    }
}
