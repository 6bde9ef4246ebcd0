// Stand-in for Unity's Standard Assets (not the package): the waypoint circuit that TrainGame lists
// (nothing of it is called) and the cross-platform input, which hands on to Input.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class WaypointCircuit : MonoBehaviour
	{
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) => Input.GetAxis(name);
	}
}
