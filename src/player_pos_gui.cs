/*
 * An empty behaviour: it has no methods, so engine messages sent to it do nothing.
 */
using UnityEngine;

public class player_pos_gui : MonoBehaviour {

}
