/// <summary>
/// A vegetable's level, warehouse stock and lock state.
/// </summary>
public class VegData
{
    public string vegId;
    public int level;
    public float vegNum;
    public bool isLock;
    public VegData(string vegId, int level = 0, bool isLock = false)
    {
        this.vegId = vegId;
        this.level = level;
        this.isLock = isLock;
    }
}
