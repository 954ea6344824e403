/// <summary>
/// Rolls red-envelope amounts from the GlobalConfig rows RED_&lt;source&gt; [min, max].
/// </summary>
public class RedManager : CSingleton<RedManager>
{
    public float RandomRew(RedIn redIn)
    {
        float[] val = CSingleton<StaticData>.Instance.GetGlobal("RED_" + redIn);
        return UnityEngine.Random.Range((int)val[0], (int)val[1] + 1);
    }
}
