/*
 * One slot of the prize wheel. Init loads the RunLightConfig row for the slot and sets its text.
 * DealChange turns the highlight on or off, and BlLight blinks it before calling back.
 */
using System;
using EasyExcelGenerated;
using UnityEngine;
using UnityEngine.UI;

/// <summary>转盘的一格：奖品行、金额和灯。</summary>
public class LightItem : MonoBehaviour
{
    public RunLightConfig config;
    public int type;
    public GameObject light;
    public Text numTF;

    public void Init(int index, bool isCurrent)
    {
        // The slot index is zero-based, while the config ids start at 1: slot 0 reads row 1.
        config = CSingleton<StaticData>.Instance.GetInfo<RunLightConfig>(index + 1);
        type = config.Type;
        numTF.text = type == 0 ? "红包" : config.Num + "元";
        DealChange(isCurrent);
    }

    public void DealChange(bool on)
    {
        light.SetActive(on);
    }

    public void BlLight(Action done)
    {
        // Queues a repeated toggle of the light, and separately the done callback, on TimerSystem.
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(() => light.SetActive(!light.activeSelf), 0.2f, 4);
        MonoSingleton<TimerSystem>.Instance.AddTimeTask(done, 1f);
    }
}
