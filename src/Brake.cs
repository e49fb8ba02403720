/*
 * When an object tagged "Opponents" enters this trigger, it publishes the 30 speed limit through
 * static targetSpeed, which Bike_AI reads.
 */
using UnityEngine;

public class Brake : MonoBehaviour {

    private float SpeedLimit = 30f;

    public static float targetSpeed;

	void OnTriggerEnter(Collider col){

		if(col.gameObject.tag == "Opponents"){
			targetSpeed = SpeedLimit;
		}

	}

}
