using UnityEngine;

public class BikeCamera : MonoBehaviour {

	/// <summary>
	/// The result screens clear it.
	/// </summary>
	public static bool shifting;

}
