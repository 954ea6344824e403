using UnityEngine;

/// <summary>A coin pile to pick up (its behaviour is not in this code).</summary>
public class MoneyBtn : MonoBehaviour
{
}
