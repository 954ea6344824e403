using EasyExcelGenerated;
using UnityEngine.UI;

/// <summary>
/// The tutorial: one GuideConfig row per step; after the last step the guide is done and saved.
/// curWeak/weakStep hold the "weak guide" hint that pages set after the tutorial.
/// </summary>
public class UIGuidePanel : MonoSingleton<UIGuidePanel>
{
    public Text guideTF;
    public Button nextBt;
    public WeakType curWeak;
    public int weakStep;

    void Awake()
    {
        nextBt.onClick.AddListener(TopBtDeal);
    }

    public void ShowGuide()
    {
        gameObject.SetActive(!GuideCtro.guideData.isGuided);
        if (GuideCtro.guideData.isGuided) return;
        guideTF.text = CSingleton<StaticData>.Instance.GetInfoList<GuideConfig>()[GuideCtro.guideData.guideIndex].Text;
    }

    /// <summary>
    /// 下一步引导 (only while the tutorial runs)
    /// </summary>
    public void TopBtDeal()
    {
        if (GuideCtro.guideData.isGuided) return;
        GuideCtro.guideData.guideIndex++;
        GuideCtro.guideData.isGuided = GuideCtro.guideData.guideIndex >= CSingleton<StaticData>.Instance.GetInfoList<GuideConfig>().Count;
        GuideCtro.Save();
        ShowGuide();
        if (!GuideCtro.guideData.isGuided) return;
        // The guide hid the function buttons and the dog (MainPage.ShowGuide); bring them back.
        MainPage main = UIManager.Instance.GetBase<MainPage>();
        main.funBox.SetActive(true);
        main.dog.gameObject.SetActive(true);
    }

    public void GoNextGuide()
    {
        TopBtDeal();
    }

    public void InitWeak()
    {
        curWeak = WeakType.None;
        weakStep = 0;
    }

    public void TipClickDeal(GuideType type)
    {
        InitWeak();
    }

    public void ResetPar()
    {
        InitWeak();
    }
}
