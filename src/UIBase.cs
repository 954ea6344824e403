/*
 * Show activates the page and moves it last among its siblings so it draws on top.
 */
using UnityEngine;

public class UIBase : MonoBehaviour
{
    public virtual void Show()
    {
        gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
