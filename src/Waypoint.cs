/*
 * Hides waypoint meshes at start unless waypoint debug mode is on.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
	//Hide path
	
	private void Start()
	{
		if (!TrainGame.Instance.debugModeWaypoint)
		{
			GetComponent<MeshRenderer>().enabled = false;
		} 
	}
}
