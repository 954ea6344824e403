using UnityEngine;

/// <summary>A piece of farm equipment in the scene (plot, table, warehouse), keyed by its type.</summary>
public class EquipBase : MonoBehaviour
{
    public EquipType equipType;
}
