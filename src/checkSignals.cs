/*
 * Sets a static stop flag when a signal's first child is active, then checks every half second and
 * clears the flag once that child is inactive.
 */
using UnityEngine;
using System.Collections;

public class checkSignals : MonoBehaviour {

    /// <summary>
    /// Because the field is static, it is shared by every instance, so one instance clearing it
    /// clears it for all.
    /// </summary>
    public static bool StopAtSignal = false;


    private float speed;
    // Use this for initialization
	void Start () {
        StopAtSignal = false;
        speed = GetComponent<NavMeshAgent>().speed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator CheckSignalPosition(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        if (!obj.transform.GetChild(0).gameObject.activeSelf)
        {
            StopAtSignal = false;
            StopAllCoroutines();
        }
        else {
            StartCoroutine(CheckSignalPosition(obj));
        }
    }
    /// <summary>
    /// If the signal's first child is inactive, nothing happens and the flag keeps its current
    /// value.
    /// </summary>
    public void  CheckSig(GameObject obj){
        if (obj.transform.GetChild(0).gameObject.activeSelf)
        {
            StopAtSignal = true;
            StartCoroutine(CheckSignalPosition(obj));
        }
        else {
        }
        
    }
}
