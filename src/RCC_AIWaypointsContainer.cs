/*
 * Holds the ordered waypoint list that Bike_AI follows and draws it in the editor as translucent
 * cyan spheres joined by green lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class RCC_AIWaypointsContainer : MonoBehaviour {
	
	public List<Transform> waypoints = new List<Transform>();
	
	void OnDrawGizmos(){
		
		for (int i = 0; i < waypoints.Count; i++) {
			
			// Null entries are skipped and get neither a sphere nor connecting lines.
			if(waypoints[i] == null)
				continue;
			Gizmos.color = new Color(0f, 1f, 1f, .3f);
			Gizmos.DrawSphere(waypoints[i].transform.position, 2);
			Gizmos.DrawWireSphere(waypoints[i].transform.position, 1);
			
			if(i < waypoints.Count - 1 && waypoints[i] != null && waypoints[i + 1] !=null && waypoints.Count > 0){
				Gizmos.color = Color.green;
				if(i < waypoints.Count - 1)
					Gizmos.DrawLine(waypoints[i].position, waypoints[i+1].position);
				// Also joins the last waypoint back to the first so the loop shows as closed. This
				// happens only with three or more waypoints, and the same line is redrawn on
				// several passes.
				if(i < waypoints.Count - 2 && waypoints[0] != null && waypoints[waypoints.Count - 1] != null)
					Gizmos.DrawLine(waypoints[waypoints.Count - 1].position, waypoints[0].position);
			}

		}
	}
	
}
