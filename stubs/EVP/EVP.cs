// Stand-in for Edy's Vehicle Physics (not the library): a plain vehicle, its gear and its camera, with
// only the members that the project's scripts call.
using System;
using UnityEngine;

namespace EVP
{
	public class VehicleController : MonoBehaviour
	{
		/// <summary>Metres a second along the vehicle's forward axis; the player's throttle sets it.</summary>
		public float speed;

		private void Update() => transform.position += transform.forward * speed * Time.deltaTime;

		/// <summary>Stops the vehicle and sets it upright, keeping its heading.</summary>
		public void ResetVehicle()
		{
			speed = 0;
			transform.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
		}
	}

	public class VehicleAudio : MonoBehaviour
	{
		/// <summary>From the speed of the controller on the same object: 0 standing, then one gear each 10 m/s, up to 5.</summary>
		public int simulatedGear
		{
			get
			{
				float speed = Mathf.Abs(GetComponent<VehicleController>().speed);
				return speed < 0.1f ? 0 : Math.Min(5, 1 + (int)(speed / 10));
			}
		}
	}

	public class VehicleCameraController : MonoBehaviour
	{
		public enum Mode
		{
			SmoothFollow, Fixed
		}

		public Mode mode;
		public Transform target, targetFixedPosition;

		/// <summary>Fixed: the camera sits at targetFixedPosition. SmoothFollow: behind and above target, looking at it.</summary>
		private void Update()
		{
			if (mode == Mode.Fixed)
			{
				transform.position = targetFixedPosition.position;
				transform.rotation = targetFixedPosition.rotation;
			}
			else
			{
				transform.position = target.TransformPoint(0, 2, -6);
				transform.LookAt(target, Vector3.up);
			}
		}
	}
}
