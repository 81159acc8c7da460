using UnityEngine;

/// <summary>
/// Marks the truck's trailer position.
/// </summary>
public class Trailerposition : MonoBehaviour {
}
