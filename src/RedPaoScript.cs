/*
 * Drives the floating red-envelope bubble. ShowBul places the bubble and starts an endless
 * horizontal sweep between the ys and zx anchors, while Update bounces it vertically between their
 * heights each frame. Tapping it asks RedPage for an Air envelope, whose one-shot callback hides
 * the bubble and kills the running tween.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RedPaoScript : MonoBehaviour
{
    [SerializeField]
    public Button buBt;
    [SerializeField]
    public RectTransform ys, zx;
    
    public static RedPaoScript mThis;
    RectTransform buRect;

    /// <summary>
    /// Vertical step per frame. Its sign flips at each vertical bound.
    /// </summary>
    public float jian;

    /// <summary>
    /// The tween currently running, kept so HideBul can stop the back-and-forth chain.
    /// </summary>
    Tween twe;
    public bool isShow;

    void Awake()
    {
        mThis = this;
        buBt.onClick.AddListener(BuBtClick);
    }

    // Start is called before the first frame update
    void Start()
    {
        buRect = buBt.transform.GetRectTransform();
    }

    /// <summary>
    /// Each 8-second leg starts the opposite leg when it completes, so the bubble keeps moving
    /// until the tween is killed.
    /// </summary>
    void toRig()
    {
        twe = buRect.DOMoveX(zx.position.x, 8).SetEase(Ease.Linear).OnComplete(() =>
        {
            toLef();
        });
    }

    void toLef()
    {
        twe = buRect.DOMoveX(ys.position.x, 8).SetEase(Ease.Linear).OnComplete(() =>
        {
            toRig();
        });
    }
    
    void BuBtClick()
    {
        // If an envelope is already open, the request is ignored and the bubble stays on screen.
        UIManager.Instance.GetBase<RedPage>().AirOpenRed(RedIn.Air, () =>
        {
            HideBul();
        });
    }

    public void ShowBul(Vector2 pos)
    {
        buRect.anchoredPosition = pos;
        buBt.gameObject.SetActive(true);
        isShow = true;
        // The first leg is shortened in proportion to the distance left. For example, with zx at
        // 0, ys at 400 and the bubble at 100, the duration is 100/400 × 8 = 2 s.
        twe = buRect.DOMoveX(zx.position.x, (pos.x - zx.anchoredPosition.x) / (ys.anchoredPosition.x - zx.anchoredPosition.x) * 8).SetEase(Ease.Linear).OnComplete(() =>
        {
            toLef();
        });
    }

    public void HideBul()
    {
        buBt.gameObject.SetActive(false);
        isShow = false;
        if (twe != null)
        {
            // Kill(false) stops the tween without running its completion, so no new leg is
            // started.
            twe.Kill(false);
            twe = null;
        }
    }
    private void Update()
    {
        if (isShow)
        {
            // At or beyond either height bound the step reverses, so the motion advances a fixed
            // amount per frame.
            if (buRect.anchoredPosition.y >= ys.anchoredPosition.y || buRect.anchoredPosition.y <= zx.anchoredPosition.y)
            {
                jian = -jian;
            }
            buRect.anchoredPosition += new Vector2(0,jian);
        }
    }
}
