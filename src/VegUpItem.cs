/*
 * One row of the vegetable upgrade list. Init fills the labels from VegConfig and from the
 * UpVegConfig rows for the current and next level. For example, vegId "5" at level 3 reads keys
 * "5_3" and "5_4". The button handlers wired in Awake act on the live entry in
 * MainPlayManager.playData.vegDic and on the upConfig cached by the last Init, so Init must run
 * before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class VegUpItem : MonoBehaviour
{
    public Image vegIcon;
    public Text vegName;
    public Text detailText;
    public Text levelText;
    public Button upLevelBtn;
    public Text upLevelCost;
    public Image vegCostImage;
    public Text vegUpNumCost;
    public Text unlockCondition;
    public GameObject lockGO;
    public GameObject mask;
    public ParticleSystem par;
    public Button lockBt;
    public Button lockBt2;

    public VegData data;
    private EasyExcelGenerated.UpVegConfig upConfig;
    private EasyExcelGenerated.VegConfig config;
    private EasyExcelGenerated.UpVegConfig nextUpConfig;
    void Awake()
    {
        // Init shows this button only when stock and coins cover the cost, so the handler spends
        // without checking again.
        upLevelBtn.onClick.AddListener(() => {
            if (GuideCtro.guideData.isGuided && MonoSingleton<UIGuidePanel>.Instance.curWeak == WeakType.UpVeg)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.None;
                MonoSingleton<UIGuidePanel>.Instance.ResetPar();
            }            

            CSingleton<AudioManager>.Instance.BtClick();
            par.Play();
            // Edits the dictionary entry rather than the cached data field.
            VegData newData = MainPlayManager.playData.vegDic[data.vegId];
            newData.level++;
            newData.vegNum -= upConfig.UpCostVeg;
            Util.Singleton<AdControl>.Instance.UMParsSave("level_crop", newData.vegId + "_" + newData.level);
            CSingleton<MainPlayManager>.Instance.AddRew(new RewData(RewType.Gold, -upConfig.UpCostMon));
            //刷新背包需要的菜数
            EventSystem.Broadcast((int)EventId.RefreshEquipVegNumPage);
            CSingleton<TaskCtro>.Instance.AddMainTaskTimes(TaskType.UpVeg, 1);
            MainPlayManager.playData.upVegTimes++;

            // Every UPVEG_MAX upgrades a red-dot reward appears and the counter resets. With a
            // threshold of 5, the fifth upgrade shows it and sets the counter back to 0.
            if (MainPlayManager.playData.upVegTimes >= CSingleton<StaticData>.Instance.GetGlobal(Const.UPVEG_MAX)[0])
            {
                MainPlayManager.playData.upVegTimes = 0;
                UIManager.Instance.GetBase<RedPage>().ShowRed(RedIn.UpVeg, new VegData(config.Id));
            }

            // The row's texts and buttons change only when Init runs again.
            MainPlayManager.SavePlayData();
        });

        lockBt.onClick.AddListener(() => {
            UIManager.Instance.GetBase<LockTipPage>().InitData(MainPlayManager.playData.vegDic[data.vegId]);
        });

        lockBt2.onClick.AddListener(() => {
            // This button never upgrades. It only reports which requirement is short, checking
            // vegetables first and then coins.
            if(MainPlayManager.playData.vegDic[data.vegId].vegNum < upConfig.UpCostVeg)
            {
                TipScript.mThis.ShowTipTwo("蔬菜不足,请去菜地种植获取吧!");
                return;
            }

            if (MainPlayManager.playData.coin < upConfig.UpCostMon)
            {
                UIManager.Instance.GetBase<TipsPopUp>().OpenMonLackTips();
                return;
            }
        });
    }

    public void Init(VegData v)
    {
        data = v;
        config = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.VegConfig>(data.vegId);
        vegName.text = config.Name;
        vegIcon.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegIcon.SetNativeSize();// 适应图片的真实大小
        levelText.text = string.Format("Lv:{0}", data.level);
        // Everything is reset to the hidden default before branching, so a row that is initialised
        // again does not keep buttons from its previous state.
        lockGO.SetActive(false);
        upLevelBtn.gameObject.SetActive(false);
        lockBt2.gameObject.SetActive(false);
        mask.SetActive(true);
        if (v.isLock)
        {
            lockGO.SetActive(true);
            unlockCondition.text = "暂未解锁";
            return;
        }
        // Upgrade rows are keyed as vegId + "_" + level.
        string upVegKey = data.vegId + "_" + data.level;
        upConfig = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.UpVegConfig>(upVegKey);
        string nextvegKey = data.vegId + "_" + (data.level + 1);
        nextUpConfig = CSingleton<StaticData>.Instance.GetInfo<EasyExcelGenerated.UpVegConfig>(nextvegKey);
        // With no row for the current level, only the name, icon and level are shown.
        if (upConfig == null)
        {
            return;
        }
        upLevelCost.text = $"{upConfig.UpCostMon.ConvertMoney()}";

        // The stock count is cast to int for display and shown in red when below the cost, for
        // example "<color='#ff0000'>3</color>/5".
        if ((int)data.vegNum >= upConfig.UpCostVeg)
        {          
            vegUpNumCost.text = string.Format("{0}/{1}", (int)data.vegNum, upConfig.UpCostVeg);
        }
        else
        {
            vegUpNumCost.text = string.Format("<color='#ff0000'>{0}</color>/{1}", (int)data.vegNum, upConfig.UpCostVeg);           
        }

        vegCostImage.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, config.VegIcon_img);
        vegCostImage.SetNativeSize();

        // Output is ReceiveGood × UpPro. For example, 10 × 1.5 gives "生产量:15kg".
        detailText.text = string.Format("生产量:{0}kg", config.ReceiveGood * upConfig.UpPro);
        // With no next-level row the vegetable is at max level. The cost label reads 满级, and both
        // buttons stay hidden with the mask on.
        if (nextUpConfig == null)
        {
            upLevelCost.text= "满级";
            return;
        }

        if (data.vegNum >= upConfig.UpCostVeg && MainPlayManager.playData.coin >= upConfig.UpCostMon)
        {
            upLevelBtn.gameObject.SetActive(true);
            mask.SetActive(false);
        }
        else
        {
            lockBt2.gameObject.SetActive(true);
        }
    }
}
