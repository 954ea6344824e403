/// <summary>
/// Equipment slot by type and lock state; equipId stays 0 until assigned.
/// </summary>
public class EquipBaseData
{
    public EquipType type;
    public bool isLock;
    public int equipId;
    public EquipBaseData(EquipType type, bool isLock)
    {
        this.type = type;
        this.isLock = isLock;
    }
}
