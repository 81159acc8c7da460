using UnityEngine;

/// <summary>
/// Marks the car that the level carries on the truck.
/// </summary>
public class Car : MonoBehaviour {
}
