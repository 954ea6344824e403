using UnityEngine;

/// <summary>The farm dog (its behaviour is not in this code).</summary>
public class DogScript : MonoBehaviour
{
}
