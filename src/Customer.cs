using UnityEngine;

/// <summary>A customer (its behaviour is not in this code).</summary>
public class Customer : MonoBehaviour
{
}
