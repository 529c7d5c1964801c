/*
 * Scene-wide access point that starts model-list downloads as coroutines running on this
 * behaviour. Self finds the single AllDats in the scene on first use and caches it, logging an
 * error when none exists. A list request shows a waiting panel first, then the NetProbably
 * coroutine hands its results to the caller's callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllDats : MonoBehaviour
{
    private static AllDats _Self;

    public static AllDats Self
    {
        get
        {
            // Unity's object truth test also treats a destroyed cached instance as missing, which
            // triggers a fresh search.
            if (!_Self)
            {
                _Self = FindObjectOfType<AllDats>();

                if (!_Self)
                {
                    Debug.LogError("No AllDats");
                }
            }

            return _Self;
        }
    }
    public void GetMoXingLieBiaoi(int one, int two, Action<List<OneChanPin>> action)
    {
        ASingletonObject<CanvasShow>.Instance.panelWait.OnShow("资源加载中，请稍后...");
        StartCoroutine(ASingletonObject<NetProbably>.Instance.GetMoXingLieBiaoFileName(one, two, null, action));
    }
    public void GetMoXingLieBiaoByFileNamei(string name, string type, Action<OneChanPin> action)
    {
        // When this check fails, no coroutine starts and the callback is never called.
        if (ASingletonObject<NetProbably>.Instance)
            StartCoroutine(ASingletonObject<NetProbably>.Instance.GetMoXingLieBiaoByFileName(name, type, action));
    }
}
