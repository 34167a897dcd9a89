using UnityEngine;
using System.Collections;

public class GameCompleteScript : MonoBehaviour {

	public GameObject levelFailDialoge;

	/// <summary>
	/// Ends the countdown at once, so TimeerScript stops counting and calling this, then shows the
	/// level-failed dialog after a short wait.
	/// </summary>
	public IEnumerator gameFail(){
		Constants.starttime = false;
		yield return new WaitForSeconds (1.0f);
		levelFailDialoge.SetActive (true);
	}
}
