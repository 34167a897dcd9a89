using UnityEngine;

public class PassengerDropMovement : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (LevelManager.lastparking.transform.GetChild(2).position);
		GetComponent<Animation>().Play("Move_Walk225");
		// The step of 0.06 is per frame and is not scaled by time.
		transform.position =Vector3.MoveTowards(transform.position,LevelManager.lastparking.transform.GetChild(2).position,0.06f);
	}
}
