/// <summary>The restaurant grid (its food content is not in this code).</summary>
public class GridManager : MonoSingleton<GridManager>
{
    public void StartFood()
    {
    }
}
