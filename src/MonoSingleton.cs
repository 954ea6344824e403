/*
 * Scene singleton. The first Instance read that finds nothing cached searches the scene for a T,
 * or else instantiates the Resources prefab named after T, and keeps the result.
 */
using UnityEngine;

/// <summary>
/// 场景单例：先找场景里的对象，没有就从 Resources/Prefabs 实例化
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<T>();
            if (instance == null) instance = Instantiate(Resources.Load<T>("Prefabs/" + typeof(T).Name));
            return instance;
        }
    }
}
