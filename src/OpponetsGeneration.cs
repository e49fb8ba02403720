/*
 * Each frame, once either static flag BikeControl.QuickLoop or Bike_AI.quickRm is raised, shows
 * LoopOn, hides Blockage and moves the enabled trigger collider from this object to Agay.
 */
using UnityEngine;

public class OpponetsGeneration : MonoBehaviour {

public GameObject LoopOn;
public GameObject Blockage;
public GameObject Agay;


void OnTriggerStay(Collider col) {
        if (col.gameObject.tag == ("Opponents"))
           {
	{

	}

           }

if (col.gameObject.tag == ("Player"))
           {
	{

	}

           }

}


void Update() {

if(BikeControl.QuickLoop == true || Bike_AI.quickRm == true) {
// Both flags are cleared first, so the swap runs once per raise rather than every frame.
BikeControl.QuickLoop = false;
Bike_AI.quickRm = false;


                                  LoopOn.SetActive(true);

                                 Blockage.SetActive(false);
    

       gameObject.GetComponent<BoxCollider>().enabled = false;
      Agay.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
}
}
