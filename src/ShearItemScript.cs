/*
 * Shows one cash-share task row, built from a ShearRedConfig looked up by the data's id.
 * ChangeView chooses between the go, claim and claimed states by comparing planted count against
 * the target. Claiming marks the task taken, pays the cash only on a probability roll, saves,
 * broadcasts ShearChange and updates the page progress afterwards. Init can park the row
 * off-screen so that MoveItem slides it in.
 */
using System;
using DG.Tweening;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

//提现红包项
public class ShearItemScript : MonoBehaviour
{
    [SerializeField]
    public Image iconImg;
    [SerializeField]
    public Text nameTF, numTF, proTF;
    [SerializeField]
    public Button getBt, goBt;
    [SerializeField]
    public GameObject getMask;
    [SerializeField]
    public RectTransform item;
    ShearRedConfig config;
    public ShearData data;

    void Start()
    {
        getBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // The task is marked claimed before the roll, so a failed roll still uses up the
            // claim.
            MainPlayManager.playData.shearDic[config.Id].isGet = true;
            AdControl.Instance.UMParsSave("xjfh_task_get", config.Id.ToString());
            //二次概率
            float rew = 0;
            // The reward is paid only when the roll is at or below Pro. For example, with Pro 0.3,
            // a roll of 0.25 pays and a roll of 0.6 shows the miss tip.
            if (UnityEngine.Random.Range(0f, 1f) <= config.Pro)
            {
                rew = config.Rew;
                MainPlayManager.playData.shareRed += config.Rew;
                FlowScript.mThis.GloadGold(getBt.transform, new RewData(RewType.Share), 3, 0.3f);
            }
            else
            {
                TipScript.mThis.ShowTipTwo("本次未获得现金奖励,再接再厉哦\t!");
            }
            MainPlayManager.SavePlayData();
            EventSystem.Broadcast(EventSystem.EventType.ShearChange);
            TimerSystem.Instance.AddTimeTask(() =>
            {
                // After 1.3 s the page progress is updated with the total before this payout,
                // which is the current total minus rew. On a miss rew is 0, so the current total
                // is used.
                UIManager.Instance.GetBase<ShearRedPage>().ChangePro(MainPlayManager.playData.shareRed - rew);
            }, 1.3f);
        });
        goBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            // Starts the Share guide from its first step on this task's vegetable, then hides the
            // page so the guide can run.
            MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Share;
            MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            UIManager.Instance.GetBase<ShearRedPage>().guideVegId = config.VegId;
            UIManager.Instance.GetBase<ShearRedPage>().tuGide = false;
            UIManager.Instance.GetBase<ShearRedPage>().Hide();
        });
    }

    public void Init(ShearData d, bool isMove = true)
    {
        data = d;
        config = CSingleton<StaticData>.Instance.GetInfo<ShearRedConfig>(data.id);
        if (isMove)
        {
            // Parks the row one width to the left, ready for MoveItem to slide it back to zero.
            item.anchoredPosition = new Vector2(-item.sizeDelta.x, 0);
        }
        ChangeView();
    }

    //改变view
    public void ChangeView()
    {
        var veg = CSingleton<StaticData>.Instance.GetInfo<VegConfig>(config.VegId);
        
        iconImg.sprite = CSingleton<AtlasManager>.Instance.GetSprite(AtlasType.Veg, veg.VegIcon_img);
        iconImg.SetNativeSize();
        nameTF.text = veg.Name;
        numTF.text = "+" + config.Rew + "元";
        proTF.text = "进度:(" + data.num + "/" + config.PlantNum + ")";
        getMask.SetActive(false);
        // Reached but unclaimed shows the claim button and records an arrival event each time the
        // view refreshes. Claimed shows the mask with no button. Below target shows the go button.
        if (data.num >= config.PlantNum)
        {
            if (!data.isGet)
            {
                getBt.gameObject.SetActive(true);
                goBt.gameObject.SetActive(false);
                AdControl.Instance.UMParsSave("xjfh_task_arrive", config.Id.ToString());
            }
            else
            {
                getMask.SetActive(true);
                getBt.gameObject.SetActive(false);
                goBt.gameObject.SetActive(false);
            }
        }
        else
        {
            getBt.gameObject.SetActive(false);
            goBt.gameObject.SetActive(true);
        }
    }

    //item运动
    public void MoveItem()
    {
        item.DOAnchorPos(Vector2.zero, 0.3f).SetEase(Ease.OutQuad);
    }
}
