/// <summary>
/// 普通单例，第一次访问时创建
/// </summary>
public class CSingleton<T> where T : new()
{
    private static T instance;
    public static T Instance
    {
        get
        {
            // The first read creates the instance with new T(); every later read returns that same
            // object.
            if (instance == null) instance = new T();
            return instance;
        }
    }
}
