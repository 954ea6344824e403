/// <summary>
/// Per-food level and lock state, keyed by the FoodConfig string id.
/// </summary>
public class FoodData
{
    public string foodId;
    public int level;
    public bool isLock;
    public FoodData(string foodId, int level, bool isLock)
    {
        this.foodId = foodId;
        this.level = level;
        this.isLock = isLock;
    }
}
