/// <summary>
/// A plot: planted when vegId != "", growTime = seconds of growth left (ripe at 0 or below).
/// </summary>
public class VegPlotData
{
    public EquipType type;
    public bool isLock;
    public int equipId;
    public string vegId = "";
    public float growTime;
    public VegPlotData(EquipType type, bool isLock)
    {
        this.type = type;
        this.isLock = isLock;
    }
}
