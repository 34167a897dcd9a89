using UnityEngine;

public class CameraController : MonoBehaviour {

	/// <summary>
	/// Makes the camera's SmoothFollow1 follow the given vehicle.
	/// </summary>
	public void SetDefaultCam(GameObject vehicle){
		GetComponent<SmoothFollow1>().target = vehicle.transform;
	}
}
