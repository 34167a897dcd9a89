/*
 * Prepares a level when the scene starts: it clears the static parking and passenger state, shows
 * the saved cash, and for levels 1 through 15 shows the objective dialog and activates two random
 * parking spots. The static lastparking is read by other scripts; PassengerDropMovement, for
 * example, walks toward its third child.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    void Start()
    {
        // Static fields survive scene reloads, so they are cleared here on every start rather than
        // keeping a reference left over from the previous load.
        lastparking = null;
        passenger = 0;
        cashtext.text = PlayerPrefs.GetInt("cash").ToString();
        // Levels 1 to 15 all get the same setup. Any other levelno, including the 0 that
        // PlayerPrefs.GetInt returns for a missing key, leaves passenger at 0 and activates no
        // parking spot.
        if (PlayerPrefs.GetInt("levelno") == 1)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 2)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 3)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger=2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 4)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 5)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 6)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 7)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 8)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 9)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 10)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 11)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 12)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 13)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 14)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
        else if (PlayerPrefs.GetInt("levelno") == 15)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            passenger = 2;
            SetParking(passenger);
        }
    }

    private IEnumerator objectivedisappear()
    {
        yield return new WaitForSeconds(2.0f);
    }

    public static int LevelTotalCoin;
    public GameObject objectivedialoge;
    public GameObject Civilians;

    private int rand;

    public GameObject parkingpos;

    public static int passenger;

    public Text cashtext;

    

    public Sprite redpoint;

    /// <summary>
    /// Holds the spot chosen on the final pass of SetParking, and stays null until SetParking runs.
    /// </summary>
    public static GameObject lastparking;

    /// <summary>
    /// Each pass picks a random child, activates it and detaches it from parkingpos, so childCount
    /// drops and the same spot cannot be picked twice. For example, with 5 children and num 2, the
    /// first pick comes from Random.Range(0,5) and the second from Range(0,4), since the upper
    /// bound is exclusive. parkingpos needs at least num children.
    /// </summary>
    public void SetParking(int num){
        for (int a = 0; a < num; a++)
        {
            rand = Random.Range(0, parkingpos.transform.childCount);
            parkingpos.transform.GetChild(rand).gameObject.SetActive(true);
            lastparking = parkingpos.transform.GetChild(rand).gameObject;
            parkingpos.transform.GetChild(rand).parent=null;
        }
        // Only the last-picked spot has its second child's sprite swapped to the "red-dot"
        // resource, and that spot is then hidden while the earlier picks stay active.
        lastparking.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("red-dot"); 
        lastparking.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
