using UnityEngine;

public class checkparking : MonoBehaviour {

	// Raised by characterMovement for each passenger who gets in.
	public static int passengerloadcount;
}
