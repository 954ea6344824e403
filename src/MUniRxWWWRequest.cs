/*
 * Sends HTTP GET requests with UnityWebRequest from one component that survives scene loads.
 * AutoInit creates it, and Awake stores it in Instance, so AutoInit must run before Instance is
 * used. Each request runs as a coroutine and reports back through its callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UniRx;

public class MUniRxWWWRequest : MonoBehaviour
{
    public static MUniRxWWWRequest Instance;

    public static void AutoInit()
    {
        GameObject go = new GameObject("UnRixWWW");
        DontDestroyOnLoad(go);
        go.AddComponent<MUniRxWWWRequest>();
    }

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 发送Get请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="callback"></param>
    public void GetWWW(string url, Action<string, bool> callback)
    {
        // 请求过程中不对url重复请求
        mDic.Add(url, null);
        StartCoroutine(IE_GetWWW(url, callback));
    }

    /// <summary>
    /// Holds the URLs that are still in flight. Add throws for a URL that is already present, and
    /// IE_GetWWW removes the URL once the response arrives.
    /// </summary>
    private Dictionary<string, string> mDic = new Dictionary<string, string>();

    private IEnumerator IE_GetWWW(string url, Action<string, bool> callback)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        //等待访问完毕  
        yield return request.SendWebRequest();
        mDic.Remove(url);
        // On a network or HTTP error, the callback gets the error text and false; otherwise it
        // gets the body text and true.
        if (request.isNetworkError || request.isHttpError)
        {
            Debug.Log(request.error);
            callback(request.error, false);
        }
        else
        {
            Debug.Log(request.downloadHandler.text);
            callback(request.downloadHandler.text, true);
        }

        yield return null;
    }
}
