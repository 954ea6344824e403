/*
 * GetBase creates a page the first time its type is asked for and caches it; Show and Hide go
 * through GetBase, so they also create the page if needed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面管理：每个界面从 Resources/UI 加载一次，隐藏地放在同一个 Canvas 下
/// </summary>
public class UIManager : CSingleton<UIManager>
{
    private Dictionary<System.Type, UIBase> pageDic = new Dictionary<System.Type, UIBase>();
    private GameObject canvas;

    public T GetBase<T>() where T : UIBase
    {
        // A cached page that Unity has destroyed compares equal to null and is rebuilt.
        if (!pageDic.TryGetValue(typeof(T), out UIBase page) || page == null)
        {
            if (canvas == null) canvas = new GameObject("Canvas");
            T prefab = Resources.Load<T>("UI/" + typeof(T).Name);
            prefab.gameObject.SetActive(false);
            page = Object.Instantiate(prefab, canvas.transform);
            pageDic[typeof(T)] = page;
        }
        return (T)page;
    }

    public void Show<T>() where T : UIBase
    {
        GetBase<T>().Show();
    }

    public void Hide<T>() where T : UIBase
    {
        GetBase<T>().Hide();
    }
}
