/*
 * A reward popup that shows the amount passed to OnShow, runs the stored callback when closed and
 * then hides itself through UIManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;

public class MissWithdrawUI : UIBase
{
    public Text txtComfort;
    public Button btnClose;
    System.Action sure;
    protected void Start()
    {
        btnClose.onClick.AddListener(OnClose);
    }
    void OnClose()
    {
        sure?.Invoke();
        UIManager.Instance.Hide<MissWithdrawUI>();
    }
    public void OnShow(int reward, Action Onsure)
    {
        sure = Onsure;
        txtComfort.text = string.Format("+{0}", reward);
    }
}
