/*
 * Walks a passenger toward the object tagged "door" each frame and boards it when the player's
 * vehicle is directly ahead.
 */
using UnityEngine;
using UnityEngine.UI;

public class characterMovement : MonoBehaviour {

    private GameObject door;
    private bool done;
    public GameObject dollar;
    public Text cashtext;

    public static string passengername;
	// Use this for initialization
	void Start () {
        passengername = null;
	}

    private RaycastHit hit;

	// Update is called once per frame
	void Update () {
        door=GameObject.FindGameObjectWithTag("door");
        gameObject.GetComponent<Animation>().Play("Move_Walk225");
        transform.position =Vector3.MoveTowards(transform.position,door.transform.position,0.04f);
        // The ray reaches 1 unit forward. Deactivating this object stops Update, so each
        // activation adds the 1000 cash and the load count only once.
        if ((Physics.Raycast(transform.position,transform.forward,out hit,1.0f))&&(hit.transform.tag=="Player")){
            passengername = name;
            gameObject.SetActive(false);
            checkparking.passengerloadcount++;
            if (!dollar.GetComponent<Animation>().isPlaying)
            {
                dollar.GetComponent<Animation>().Play();
            }
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash")+1000);
            cashtext.text = PlayerPrefs.GetInt("cash").ToString();
        }
	}
}
