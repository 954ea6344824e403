/// <summary>
/// Unlock state of one customer, keyed by its CustomerConfig id.
/// </summary>
public class CustomerData
{
    public int id;
    public bool isLock;
    public CustomerData(int id, bool isLock)
    {
        this.id = id;
        this.isLock = isLock;
    }
}
