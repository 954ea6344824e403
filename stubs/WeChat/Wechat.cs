// Stands in for the WeChat bridge (WeChat_AndroidHelps, Wechat): account from env WECHAT_ACCOUNT, withdrawals recorded, synchronous callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Callback = WeChat_AndroidHelps.Callback;

public class WeChat_AndroidHelps
{
    public delegate void Callback(string message);
}

public class Wechat
{
    public static Wechat Instance = new Wechat();
    public string withdrawReply;
    public List<string> withdrawRequests = new List<string>();

    static string Account => Environment.GetEnvironmentVariable("WECHAT_ACCOUNT");

    public void Login(Callback complete, Callback onfaild)
    {
        Log();
        if (string.IsNullOrEmpty(Account)) onfaild?.Invoke("not logged in");
        else complete?.Invoke(Account);
    }

    public void Withdraw(string key, Callback complete, Callback onfaild)
    {
        Log(key);
        withdrawRequests.Add(key);
        if (withdrawReply == null) onfaild?.Invoke("500");
        else complete?.Invoke(withdrawReply);
    }

    public void WithdrawHistory(Callback complete, Callback onfaild)
    {
        Log();
        var data = new JArray(withdrawRequests.GroupBy(k => k).Select(g => new JObject { ["key"] = g.Key, ["count"] = g.Count() }));
        complete?.Invoke(new JObject { ["data"] = data }.ToString(Formatting.None));
    }

    public void PushCoins(int coin, int maxLv, Callback complete, Callback onfaild) => Ok(complete, coin + ", " + maxLv);
    public void PushHbSpeed(Callback complete, Callback onfaild) => Ok(complete);
    public void PushLevel(Callback complete, Callback onfaild) => Ok(complete);
    public void Share(Callback complete, Callback onfaild) => Ok(complete);
    public void ToNiMingInfo(Callback complete) => Ok(complete);

    public void GetUserData(Callback complete, Callback onfaild)
    {
        Log();
        complete?.Invoke(Account ?? "ok");
    }

    void Ok(Callback complete, string args = "", [CallerMemberName] string name = "")
    {
        Log(args, name);
        complete?.Invoke("ok");
    }

    static void Log(string args = "", [CallerMemberName] string name = "") => Debug.Log("Wechat." + name + "(" + args + ")");
}
