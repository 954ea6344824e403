/// <summary>
/// The player-info page's daily data is not in this code, so the daily refresh has nothing to do.
/// </summary>
public class PlayerInfoCtro : CSingleton<PlayerInfoCtro>
{
    public void RefreshData()
    {
    }
}
