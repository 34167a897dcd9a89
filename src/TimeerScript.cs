/*
 * Counts down from 9:59 while Constants.starttime is set, shows the time as "0m : ss", and at zero
 * hides the controls and starts gameFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeerScript : MonoBehaviour {
	
    public int min;
    public float sec;
	public GameObject time;
	public GameCompleteScript gamecond;

	public GameObject controls;
	void Start () {

		settime ();
	}

	private void settime(){
        min = 9;
        sec = 59;
	}
	
	// Update is called once per frame
	void Update () {
		if (Constants.starttime) {
			sec = sec - Time.deltaTime;
            if (min == 0 && (int)sec == 0)
            {
				controls.SetActive(false);
                StartCoroutine(gamecond.gameFail());
            }
			// With min 9 and sec 0.7 this rolls over to 8:59, so "00" seconds appear only once min
			// reaches 0.
			if ((int)sec == 0 && (min-1) >= 0) {
				
                min = min - 1;
				sec = 59.0f;
				
			} 
			if((int)sec<10){
				time.GetComponent<Text>().text="0"+min + " : " + "0"+(int)sec;
			}
			else{
				time.GetComponent<Text>().text="0"+min + " : " + (int)sec;
			}
		}
	}
}
