/*
 * Wraps the Wechat bridge for login, coin and level submission, withdrawal, withdrawal history,
 * anonymous info and sharing. Each method builds a pair of WeChat_AndroidHelps.Callback delegates
 * that turn the bridge's string messages into calls on the caller's delegates. Login writes the
 * user's name, avatar and id into LoadCtro.loadData and saves it. Withdraw reads the isLogin flag
 * set there to decide whether to log in first. Instance is created on first access and reused
 * afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UniRx;

public class WeChatContral
{
    public ReactiveProperty<string> name = new ReactiveProperty<string>();
	public ReactiveProperty<string> useId = new ReactiveProperty<string>();
	public ReactiveProperty<Sprite> icon = new ReactiveProperty<Sprite>();
	private static WeChatContral mInstance;
	public static WeChatContral Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new WeChatContral();
			}
			return mInstance;
		}
	}

	//登录
	public void Login(System.Action<bool> callback = null)
	{
		WeChat_AndroidHelps.Callback complete = (string message) => {
			// The message is split on '#', so "a#b#c" gives name a, avatar URL b and user id c.
			string[] arr = message.Split('#');

			LoadCtro.loadData.name = arr[0];

			// The avatar downloads asynchronously, so the first Save and callback(true) run before
			// icon is set; the Save inside this subscription stores the icon when it arrives.
			ObservableWWW.GetWWW(arr[1]).Subscribe(value => {
				Debug.Log("加载头像成功");

				Texture2D texture = value.texture;
				// The sprite covers the whole texture, with its pivot at the bottom-left corner.
				Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));

				LoadCtro.loadData.icon = sprite;
				LoadCtro.Save();
			});

			LoadCtro.loadData.userId = arr[2];
			LoadCtro.loadData.isLogin = true;
			LoadCtro.Save();

            Debug.Log("初始化微信登陆成功...");
            if (callback != null)
                callback(true);
        };

		WeChat_AndroidHelps.Callback onfaild = (string message) => {
			Debug.Log("初始化微信登陆失败...");
            if (callback != null)
                callback(false);
        };

        Wechat.Instance.Login(complete, onfaild);
	}

	//提交金币数量
	public void PushCoins(int coin, int maxLv, System.Action<bool> callback)
	{
		WeChat_AndroidHelps.Callback complete = (string message) => {
			// The message is only logged; any success reports true.
			DebugScript.Log("微信_提交兑换币回调:" + message);

			callback(true);
		};

		WeChat_AndroidHelps.Callback onfaild = (string message) => {
			callback(false);
		};

		Wechat.Instance.PushCoins(coin, maxLv, complete, onfaild);
	}

	public void PushHbSpeed(System.Action callback, System.Action failBack)
	{
		WeChat_AndroidHelps.Callback complete = (string message) => {
			DebugScript.Log("微信_提交兑换币回调:" + message);

			// Both delegates are optional here and are skipped when null.
			if (callback != null)
				callback();
		};

		WeChat_AndroidHelps.Callback onfaild = (string message) => {
			if (failBack != null)
				failBack();
		};
		Wechat.Instance.PushHbSpeed(complete, onfaild);
	}

	//提交关卡
	public void PushLevel()
	{
		// The results are only logged; the caller is not notified either way.
		WeChat_AndroidHelps.Callback complete = (string message) => {
			DebugScript.Log("微信_提交兑换币成功回调:" + message);
		};

		WeChat_AndroidHelps.Callback onfaild = (string message) => {
			DebugScript.Log("微信_提交关卡:失败");
		};
		Wechat.Instance.PushLevel(complete, onfaild);
	}
	
	//微信提现
	public void Withdraw(string key, System.Action<string> callback)
	{
		// When not logged in, it logs in first and withdraws only if the login succeeds. If the
		// login fails, a tip is shown and callback is never called.
		if (!LoadCtro.loadData.isLogin)
		{
			Login((bool isLogon) => {
				DebugScript.Log("微信登录成功  冲掉了回调代码");
				if (isLogon)
				{
					WeChat_AndroidHelps.Callback complete = (string message) => {
						// Success and failure both pass the raw message to the same callback, so
						// the caller must tell them apart by the message content.
						callback(message);
					};

					WeChat_AndroidHelps.Callback onfaild = (string message) => {
						callback(message);
					};

					Wechat.Instance.Withdraw(key, complete, onfaild);
				}
				else
				{
					TipScript.mThis.ShowTip("登陆失败");
				}
			});
		}
		else
		{
			WeChat_AndroidHelps.Callback complete = (string message) => {
				callback(message);
			};

			WeChat_AndroidHelps.Callback onfaild = (string message) => {
				callback(message);
			};

			Wechat.Instance.Withdraw(key, complete, onfaild);
		}
	}

	//微信提现记录
	public void WithdrawHistory(WeChat_AndroidHelps.Callback call, WeChat_AndroidHelps.Callback fail)
	{
		WeChat_AndroidHelps.Callback historyCallback = (string historyMessage) => {
			if (historyMessage == null || historyMessage.Length < 1)
			{
				return;
			}

			JObject obj = JObject.Parse(historyMessage);

			if (obj["data"] != null)
			{
				var node = (JArray)obj["data"];

				if (node.Count > 0)
				{
					for (int i=0; i<node.Count; i++)
					{
						int countValue = (int)node[i]["count"];
					}
				}
			}
		};

		WeChat_AndroidHelps.Callback historyOnfaild = (string historyMessage) => {
		};

		// The caller's own delegates are passed straight to the bridge.
		Wechat.Instance.WithdrawHistory(call, fail);
	}
	
	private void GetUserData(WeChat_AndroidHelps.Callback complete, WeChat_AndroidHelps.Callback onfaild)
	{
		Wechat.Instance.GetUserData(complete, onfaild);
	}

	//匿名登录
	public void NiMing(WeChat_AndroidHelps.Callback onCom)
	{
		// Passes onCom through; there is no failure delegate.
		Wechat.Instance.ToNiMingInfo(onCom);
	}

	//分享
	public void Share(WeChat_AndroidHelps.Callback complete = null, WeChat_AndroidHelps.Callback onfaild = null)
	{
		Wechat.Instance.Share(complete, onfaild);
	}

}//Class_end
