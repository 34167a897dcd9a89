/*
 * Loops a blink pattern across the object's first three children, changing it every half second.
 */
using UnityEngine;
using System.Collections;

public class ParkingAnimScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (animate ());
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The four frames turn off child 0, then child 1, then child 2, then child 1 again, for a
	/// 2-second cycle. The object needs at least three children, and the WaitForSeconds waits stall
	/// while timeScale is 0.
	/// </summary>
	IEnumerator animate () {
		transform.GetChild (0).gameObject.SetActive (false);
		transform.GetChild (1).gameObject.SetActive (true);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (true);
		transform.GetChild (2).gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);
		transform.GetChild (2).gameObject.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		// Repeats by launching a new coroutine, after which the current one finishes.
		StartCoroutine (animate());
	}
}
