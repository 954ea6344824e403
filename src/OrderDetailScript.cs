/*
 * One requirement row on OrderPage: it shows a vegetable's progress toward its target and offers a
 * button that closes the page and points the guide at that vegetable.
 */
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

public class OrderDetailScript : MonoBehaviour
{
    public int itemIndex;
    int maxNum;
    VegConfig config;
    public Image vegImg;
    public Image pro;
    public Text proTF;
    public Text nameTF;
    public Button goBt;
    public GameObject finishImg;
    public bool isFinish;
    // Start is called before the first frame update
    void Start()
    {
        goBt.onClick.AddListener(() =>
        {
            if (!GuideCtro.guideData.isGuided)
            {
                MonoSingleton<UIGuidePanel>.Instance.TopBtDeal();
            }
            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Order;
            MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            // Records the chosen vegetable on OrderPage before hiding it, alongside the order
            // guide state set just above.
            UIManager.Instance.GetBase<OrderPage>().guideVegId = config.Id;
            UIManager.Instance.GetBase<OrderPage>().Hide();
        });
    }
    public void Init(string vegId, int num)
    {
        config = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(vegId);
        maxNum = num;
        vegImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegImg.SetNativeSize();
        nameTF.text = config.Name;
        // A target of zero always lands here, because counts start at 0 and AddVeg only raises
        // them, so the division below never sees zero.
        if (RunLightCtro.runLight.vegDic[config.Id] >= maxNum)
        {
            pro.fillAmount = 1;
            proTF.text = maxNum + "/" + maxNum;
            goBt.gameObject.SetActive(false);
            finishImg.SetActive(true);
            isFinish = true;
        }
        else
        {
            // The float cast keeps the ratio from truncating: 3 of 5 gives 0.6 rather than 0.
            pro.fillAmount = (float)RunLightCtro.runLight.vegDic[config.Id] / maxNum;
            proTF.text = RunLightCtro.runLight.vegDic[config.Id] + "/" + maxNum;
            goBt.gameObject.SetActive(true);
            finishImg.SetActive(false);
            isFinish = false;
        }
    }
}
