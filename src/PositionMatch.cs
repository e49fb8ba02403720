/*
 * Places a racer at its start marker once, in Start: the Player-tagged object copies the position
 * and rotation of the PlayerPos marker, and objects named oppo1 to oppo3 copy the 1Pos to 3Pos
 * markers.
 */
using UnityEngine;

public class PositionMatch : MonoBehaviour {

// Use this for initialization
void Start () {

if(gameObject.tag == "Player")
             {
// Each marker is looked up twice, once for position and once for rotation; if no object carries
// the tag, reading its transform fails.
gameObject.transform.position = GameObject.FindGameObjectWithTag("PlayerPos").transform.position;
gameObject.transform.rotation = GameObject.FindGameObjectWithTag("PlayerPos").transform.rotation;

}

else if(gameObject.name == "oppo1")
             {
gameObject.transform.position = GameObject.FindGameObjectWithTag("1Pos").transform.position;
gameObject.transform.rotation = GameObject.FindGameObjectWithTag("1Pos").transform.rotation;

}

else if(gameObject.name == "oppo2")
             {
gameObject.transform.position = GameObject.FindGameObjectWithTag("2Pos").transform.position;
gameObject.transform.rotation = GameObject.FindGameObjectWithTag("2Pos").transform.rotation;

}



else if(gameObject.name == "oppo3")
             {
gameObject.transform.position = GameObject.FindGameObjectWithTag("3Pos").transform.position;
gameObject.transform.rotation = GameObject.FindGameObjectWithTag("3Pos").transform.rotation;

}
 
  
 // Opponents disable this component after placing themselves; the player keeps it enabled.
 if(gameObject.tag != "Player")
             {
gameObject.GetComponent<PositionMatch>().enabled = false;

	}
}

}
