using UnityEngine;

/// <summary>
/// Flags shared between the driving scene's scripts.
/// </summary>
public class Constants {

	// Set once a control mode is chosen; TimeerScript counts down only while it is set.
	public static bool starttime;

	// Set by GameControl.TiltControl; GameControl.Update then steers from the device's tilt.
	public static bool tiltcontrol;
}
