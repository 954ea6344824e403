/*
 * Shows a list of strings as Text rows under Content. Existing children are reused, and the first
 * child is cloned when more rows are needed. The sure button hides this panel through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ExplainUI : UIBase
{
    public Button btnSure;
    public Transform Content;

    protected void Start()
    {
        btnSure.onClick.AddListener(OnClose);
    }

    private void OnClose()
    {
        UIManager.Instance.Hide<ExplainUI>();
    }

    /// <summary>
    /// Every row is hidden first, so rows past mlist.Count stay hidden. With 3 children and 5
    /// strings, 3 rows are reused and 2 are cloned from child 0.
    /// </summary>
    public void EnterPanelUpdate(List<string> mlist)
    {
        int childCount = Content.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Content.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < mlist.Count; i++)
        {
            if (i < childCount)
            {
                Content.GetChild(i).gameObject.SetActive(true);
                Content.GetChild(i).GetComponent<Text>().text = mlist[i];
            }
            else
            {

                GameObject row = GameObject.Instantiate(Content.GetChild(0), Content, false).gameObject;
                row.GetComponent<Text>().text = mlist[i];
            }
        }
    }
}
