/*
 * Two control schemes to choose from: simple or accelerometer.
 */
using UnityEngine;

public enum ControlsType
{
	Simple,
	Accelerometer
}
