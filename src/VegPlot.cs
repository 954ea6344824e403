using UnityEngine;

/// <summary>The farm area of the main page: re-inits the scene's plots from the save.</summary>
public class VegPlot : MonoBehaviour
{
    public void InitPage()
    {
        foreach (var item in MainPlayManager.playData.plotDic)
        {
            ((VegPlotScript)CSingleton<GameManager>.Instance.equipDic[item.Key]).Init(item.Value);
        }
    }
}
