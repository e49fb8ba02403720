using UnityEngine;

/// <summary>
/// Sits on each opponent. Bike_AI disables it when the opponent leaves the finish zone.
/// </summary>
public class Computer_Car_Script : MonoBehaviour {

}
