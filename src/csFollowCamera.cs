/*
 * Each frame the camera eases toward a point height above and Distance behind the target, in the
 * target's space. It then faces the target, either smoothly or at once.
 */
using UnityEngine;

public class csFollowCamera : MonoBehaviour {

	public Transform target;
	public float  height;
	public float  Distance ;
	public bool smoothRotation = false ;
	// Update is called once per frame
	void Update () {

		Vector3 wantedPosition;
		wantedPosition =target.TransformPoint(0, height, -Distance);
		// A lerp factor of 2 × deltaTime closes that fraction of the gap each frame.
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * 2.0f);
		if (smoothRotation)
		{
			var wantedRotation = Quaternion.LookRotation(target.position-transform.position, target.up);		
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * 10.0f);
		}
		else
		{
			transform.LookAt (target, target.up);
		}
	}
}
