/*
 * Loads sprite atlases from Resources into a dictionary, one per AtlasType, and serves sprites by
 * atlas and sprite name. Init must run before GetSprite, or lookups log an error and return null.
 * LoadAtlas can also be called on its own and skips types already cached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
/// <summary>
/// 图集管理脚本
/// </summary>
public class AtlasManager : CSingleton<AtlasManager>
{
    /// <summary>
    /// 存储所有图集的字典
    /// </summary>
    private Dictionary<AtlasType, SpriteAtlas> spriteAtlasDic = new Dictionary<AtlasType, SpriteAtlas>();

    /// <summary>
    /// 初始化加载图集
    /// </summary>
    public void Init()
    {
        // Each call builds the path "Atlas/" plus the enum name. A type whose asset is absent
        // under Resources is skipped without an error.
        LoadAtlas(AtlasType.Equip);
        LoadAtlas(AtlasType.SignInPanel);
        LoadAtlas(AtlasType.TempUI);
        LoadAtlas(AtlasType.Veg);
        LoadAtlas(AtlasType.Assist);
        LoadAtlas(AtlasType.Customer);
        LoadAtlas(AtlasType.Food);
        LoadAtlas(AtlasType.Main);
        LoadAtlas(AtlasType.Common);
        LoadAtlas(AtlasType.Fruits);
    }

    /// <summary>
    /// 加载图集
    /// </summary>
    /// <param name="type"></param>
    public void LoadAtlas(AtlasType type)
    {
        // Repeated loads of the same type return here, so Dictionary.Add never sees a duplicate
        // key.
        if(spriteAtlasDic.ContainsKey(type))
        {
            return;
        }

        SpriteAtlas tempAtlas =Resources.Load<SpriteAtlas>("Atlas/"+ type);
        // A null load leaves the type unregistered, so later GetSprite calls for it log the
        // missing-atlas error.
        if (tempAtlas!=null)
        {
            spriteAtlasDic.Add(type, tempAtlas);
        }
    }

    public Sprite GetSprite(AtlasType type, string name)
    {
        Sprite sprite = null;
        if (spriteAtlasDic.ContainsKey(type))
        {
            // The key was checked just above, so this reads the cached atlas. A missing sprite
            // name returns null after logging.
            sprite = spriteAtlasDic.TryGet(type).GetSprite(name);
            if (sprite == null)
            {
                Debug.LogError("没有找到这个精灵:"+name);
            }
        }
        else
        {
            Debug.LogError("没有找到这个精灵图集:" + type);
        }
        return sprite;
    }
}
