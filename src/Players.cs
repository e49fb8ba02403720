/*
 * At scene start, activates one random entry from each of the opponent, player, character and
 * police arrays, puts a random texture on the bike body, and disables the camera tagged Camera.
 */
using UnityEngine;

public class Players : MonoBehaviour
{

public GameObject[] Opponents;
public GameObject[] Player;
public Texture[] txt1;
public GameObject[] Character;
public GameObject[] CharacterPolice;
// Use this for initialization
void Start ()
{
Opponents[ Random.Range(0,2)].SetActive(true);
// Integer Random.Range excludes its upper bound, so this always picks index 0, while the opponent
// pick above gets 0 or 1.
Player[Random.Range(0,1)].SetActive(true);

Renderer bodyRenderer = GameObject.FindWithTag("bikebody").GetComponent<Renderer>();

Renderer steerRenderer = GameObject.FindWithTag("steer").GetComponent<Renderer>();

bodyRenderer.materials[0].mainTexture = txt1[Random.Range(0,4)];

Character[Random.Range(0,4)].SetActive(true);

CharacterPolice[Random.Range(0,4)].SetActive(true);

GameObject.FindGameObjectWithTag("Camera").GetComponent<Camera>().enabled = false;


}

// Update is called once per frame
void Update () {
	
}
}
