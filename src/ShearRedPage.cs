/*
 * Shows a list of reward entries, one per ShearData value in the saved shearDic, with a progress
 * bar toward a target of 200 and a banner line that scrolls in a loop. Show builds the item views
 * once and afterwards only re-sorts and re-binds them. CheckShow opens the page by itself when an
 * entry for a given vegetable id has reached its count and is unclaimed. The HelpVegCut event
 * refreshes the views without animation. sList and cList are paired by index, so Show must have
 * filled both before UpdateView runs.
 */
using DG.Tweening;
using EasyExcelGenerated;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShearRedPage : UIBase
{
    public Transform content;
    public Button closeBt;
    public Button addBt;
    public Text telTF;
    public Image proImg;
    public Text proTF;
    public Button tiBt;
    public RectTransform cont;
    public Transform s;
    public List<ShearItemScript> cList = new List<ShearItemScript>();

    public string guideVegId;
    public bool tuGide;
    /// <summary>
    /// Holds the same ShearData objects as the shearDic values, so counts changed elsewhere appear
    /// on re-sort without rebuilding the list.
    /// </summary>
    private List<ShearData> sList;
    private bool isGuide;
    /// <summary>
    /// Banner tween loop; StartTel replaces it each cycle and Hide kills it.
    /// </summary>
    private Sequence seq;

    void Start()
    {
        closeBt.onClick.AddListener(() =>
        {
            // If both flags are set, the Order assignment below runs last and wins.
            if (tuGide)
            {
                tuGide = false;
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Share;
                MonoSingleton<UIGuidePanel>.Instance.weakStep = 1;
            }
            if (isGuide)
            {
                MonoSingleton<UIGuidePanel>.Instance.curWeak = WeakType.Order;
                MonoSingleton<UIGuidePanel>.Instance.weakStep = 0;
            }
            Hide();
            Util.Singleton<AdControl>.Instance.ShowPicDeal(Const.xjfh_half);
        });
        tiBt.onClick.AddListener(() =>
        {
            CSingleton<AudioManager>.Instance.BtClick();
            TipScript.mThis.ShowTip("提现进度不足，无法提现");
        });
        EventSystem.Register(EventEnum.HelpVegCut, (o) =>
        {
            UpdateView(false);
        });
    }
    public void GuideShow()
    {
        isGuide = true;
        Show();
    }
    public override void Show()
    {
        base.Show();
        Util.Singleton<AdControl>.Instance.ShowBanner();
        cont.anchoredPosition = Vector2.zero;
        // Item views are created only on the first Show and reused afterwards, so entries added to
        // shearDic later get no view.
        if (cList.Count == 0)
        {
            sList = new List<ShearData>();
            sList.Clear();
            foreach (var item in MainPlayManager.playData.shearDic)
            {
                sList.Add(item.Value);
            }
            // The sort key is getOrder() plus id: claimable entries come first, in-progress ones
            // next and claimed ones last, ordered by id within each group. Example: claimable id 3
            // gives -9997, in-progress id 1 gives 1 and claimed id 2 gives 10002, so the order is
            // 3, 1, 2.
            sList.Sort((a, b) => { return (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id); });
            for (int i = 0; i < sList.Count; i++)
            {
                ShearItemScript si = GameObject.Instantiate(Resources.Load<ShearItemScript>("Prefabs/UI/ShearItem"), content);
                si.Init(sList[i]);
                cList.Add(si);
            }
        }
        else
        {
            UpdateView(true);
        }

        // The fill is the share amount over 200; for example, 50 gives 0.25.
        proImg.fillAmount = MainPlayManager.playData.shareRed / 200f;
        proTF.text = MainPlayManager.playData.shareRed + "/200元";

        // Puts the banner back at its rest position before the loop starts.
        telTF.transform.GetRectTransform().anchoredPosition = new Vector2(1.3f, 0.5f);
        telTF.text = "恭喜:1" + UnityEngine.Random.Range(0, 100).ToString("d2") + "*****" + UnityEngine.Random.Range(0, 10000).ToString("d4") + "   成功提现200元";
        StartTel();
        StartCoroutine(ToMove());
        Util.Singleton<AdControl>.Instance.UMTimesSave("xjfh_show");
    }
    /// <summary>
    /// 检测是否有可领取对象
    /// </summary>
    public void CheckShow(string vegId)
    {
        // Does nothing until the guide is finished.
        if(!GuideCtro.guideData.isGuided)
        {
            return;
        }
        // With no views yet, this builds only sList; the Show call below then builds the views
        // from a fresh list of its own.
        if(cList.Count==0)
        {
            sList = new List<ShearData>();
            sList.Clear();
            foreach (var item in MainPlayManager.playData.shearDic)
            {
                sList.Add(item.Value);
            }
            sList.Sort((a, b) => { return (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id); });
            for (int i = 0; i < sList.Count; i++)
            {
                // Opens the page at the first entry for vegId that has reached its target and is
                // still unclaimed.
                if (sList[i].CanGet(sList[i],vegId))
                {
                    Show();
                    return;
                }
            }
        }
        else
        {
            sList.Sort((a, b) => { return (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id); });
            for (int i = 0; i < sList.Count; i++)
            {
                if (sList[i].CanGet(sList[i],vegId))
                {
                    Show();
                    return;
                }
            }
        }
    }

    public void UpdateView(bool isMove)
    {
        sList.Sort((a, b) => { return (a.getOrder() + a.id).CompareTo(b.getOrder() + b.id); });
        for (int i = 0; i < sList.Count; i++)
        {
            // Re-binds each existing view to the entry now at its index, so the views follow the
            // new order; isMove is passed on to the item.
            cList[i].Init(sList[i],isMove);
        }
        if (isMove)
        {
            proImg.DOFillAmount(MainPlayManager.playData.shareRed / 200f, 0.5f);
            proTF.text = MainPlayManager.playData.shareRed + "/200元";
        }
    }

    /// <summary>
    /// Counts the label up from start to the current share amount over 0.5 s, truncating each step
    /// to an int, while the bar fills to match.
    /// </summary>
    public void ChangePro(float start)
    {
        proImg.DOFillAmount(MainPlayManager.playData.shareRed / 200f, 0.5f);
        DOTween.To((value) =>
        {
            proTF.text = (int)value + "/200元";
        }, start, MainPlayManager.playData.shareRed, 0.5f);
    }

    public void StartTel()
    {
        // One cycle slides the line up to y 25, then swaps in a new line of random digits at y -35
        // and slides it back to y 1.3. It then kills this sequence and starts another, looping
        // until Hide kills it. SetDelay holds the start of each cycle for 2 seconds.
        seq = DOTween.Sequence();
        seq.Append(telTF.transform.GetRectTransform().DOAnchorPosY(25, 0.5f).OnComplete(() =>
        {
            telTF.transform.GetRectTransform().anchoredPosition = new Vector2(0, -35);
            telTF.text = "恭喜:1" + UnityEngine.Random.Range(30, 100).ToString("d2") + "*****" + UnityEngine.Random.Range(0, 10000).ToString("d4") + "   成功提现200元";
        }));
        seq.SetDelay(2);
        seq.Append(telTF.transform.GetRectTransform().DOAnchorPosY(1.3f, 0.5f).OnComplete(() =>
        {
            seq.Kill();
            StartTel();
        }));
    }
    public override void Hide()
    {
        CSingleton<AudioManager>.Instance.BtClick();
        base.Hide();
        // Stops the banner loop; the next Show starts a new one.
        seq.Kill();
        seq = null;
        isGuide = false;
    }

    /// <summary>
    /// Starts each item's move animation 0.05 s after the one before it.
    /// </summary>
    IEnumerator ToMove()
    {
        for (int i = 0; i < cList.Count; i++)
        {
            cList[i].MoveItem();
            yield return new WaitForSeconds(0.05f);
        }

        yield return null;
    }
}

public class ShearData
{
    public int num;
    public int id;
    public bool isGet;
    public int max;
    public string vegId;
    public ShearData(int t)
    {
        num = 0;
        id = t;
        isGet = false;
        var info = CSingleton<StaticData>.Instance.GetInfo<ShearRedConfig>(id);
        max = info.PlantNum;
        vegId = info.VegId;
    }

    /// <summary>
    /// Sort rank is -10000 when the target is reached but unclaimed, 0 while in progress and 10000
    /// once claimed.
    /// </summary>
    public int getOrder()
    {
        if (isGet)
        {
            return 10000;
        }
        else if(num>=max)
        {
            return -10000;
        }
        return 0;
    }

    public void AddNum(string vId)
    {
        // Counts only plants of this entry's vegetable and stops at max.
        if (vId == vegId && num < max)
        {
            num++;
        }
    }
    /// <summary>
    /// Checks d, not this instance, against the configured PlantNum. Returns true only when vegId
    /// matches, the count has reached PlantNum and the reward is unclaimed.
    /// </summary>
    public bool CanGet(ShearData d,string vegId)
    {
        if (d.vegId != vegId)
        {
            return false;
        }
        ShearRedConfig info = CSingleton<StaticData>.Instance.GetInfo<ShearRedConfig>(d.id);
        if (d.num >= info.PlantNum)
        {
            if(!d.isGet)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }
}
