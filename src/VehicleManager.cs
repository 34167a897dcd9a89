/*
 * Places the vehicle chosen in the "vehicle" preference at a random spawn child, tags it "Player",
 * and hands it to the camera and to GameControl. NextVehicle cycles through the vehicle children
 * and rebinds both of them the same way.
 */
using UnityEngine;


public class VehicleManager : MonoBehaviour {

    private float rand;

	public GameObject vehiclePos;
	public GameObject levelmanager;
   	public CameraController campos;

	private GameObject selectedVehicle;
	public GameControl controls;

	public GameObject buspos;

	private int vehiclenum;
	// Use this for initialization
	void Start (){
		// The value is a child index, and it is 0 when the key has never been saved.
		vehiclenum = PlayerPrefs.GetInt ("vehicle");
        int busposnum = Random.Range(0, buspos.transform.childCount);
		transform.GetChild (vehiclenum).position = buspos.transform.GetChild (busposnum).position;
		transform.GetChild (vehiclenum).rotation = buspos.transform.GetChild (busposnum).rotation;
		selectedVehicle = transform.GetChild (vehiclenum).gameObject;
		selectedVehicle.SetActive (true);
		selectedVehicle.tag="Player";

		selectedVehicle.SetActive (true);
		campos.SetDefaultCam(selectedVehicle);
		controls.setDefaultControls (selectedVehicle);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// The index wraps, so with 4 children it goes from 3 to 0. The newly shown vehicle keeps its
	/// own transform and is not moved to a spawn point.
	/// </summary>
	public void NextVehicle(){
		if (vehiclenum < transform.childCount-1) {
			vehiclenum+=1;
		} else {
			vehiclenum=0;
		}
		selectedVehicle.SetActive (false);
		selectedVehicle = transform.GetChild (vehiclenum).gameObject;
		selectedVehicle.SetActive (true);
		selectedVehicle.tag = "Player";
		campos.SetDefaultCam(selectedVehicle);
		controls.setDefaultControls (selectedVehicle);
	}
}
