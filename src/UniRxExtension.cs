/*
 * Runs an action once, after a delay given in seconds, through a UniRx timer.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UniRx;

public class UniRxExtension
{
    public static void DelayTime(float time, Action action)
    {
        Observable.Timer(TimeSpan.FromSeconds(time)).Subscribe((_) =>
        {
            action();
        });
    }

}
