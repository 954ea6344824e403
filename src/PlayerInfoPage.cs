/*
 * A UIBase page exposing a name text, an id text and an image.
 */
using UnityEngine.UI;

/// <summary>玩家信息页：微信名字、id和头像。</summary>
public class PlayerInfoPage : UIBase
{
    public Text nameTF, idTF;
    public Image touImg;
}
