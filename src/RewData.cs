/// <summary>
/// A reward of one kind; num is the amount (negative spends), unused for Veg and Share.
/// </summary>
public class RewData
{
    public RewType type;
    public float num;
    public RewData(RewType type, float num = 0)
    {
        this.type = type;
        this.num = num;
    }
}
