using UnityEngine;

/// <summary>The vegetable stall on the main screen (its content is not in this code).</summary>
public class VegSellScript : MonoBehaviour
{
    public static VegSellScript mThis;

    void Awake()
    {
        mThis = this;
    }

    public void Init()
    {
    }
}
