/*
 * One day cell of the sign-in strip. SetData writes the labels and keeps the amount in num for the
 * payout; SetMask sets the two overlays' alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
    public Image icon;
    public Text dayText;
    public Text countText;
    public CanvasGroup finishMask;
    public CanvasGroup currentMask;
    public int num;

    public void SetData(int day, int count)
    {
        dayText.text = string.Format("第{0}天", day);
        countText.text = count.ToString();
        num = count;
    }
    public void SetMask(float curr, float finish)
    {
        currentMask.alpha = curr;
        finishMask.alpha = finish;
    }

}
