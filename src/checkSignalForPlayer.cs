/*
 * Casts two forward rays each frame, of lengths distance and distance1, looking for a "sigstop"
 * collider. It logs a message that depends on which of the collider parent's first two children is
 * active, and takes no other action.
 */
using UnityEngine;

public class checkSignalForPlayer : MonoBehaviour {

    private RaycastHit hit;

    public float distance;
    public float distance1;

    /// <summary>
    /// Each flag latches so that a single approach logs only once. This one clears when the first
    /// ray stops hitting anything.
    /// </summary>
    private bool detctSignal;
    private bool detctSignal1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Physics.Raycast(transform.position, transform.forward, out hit, distance))
        {
            if ((hit.collider.tag == "sigstop")&&(!detctSignal))
            {
                detctSignal = true;
                Debug.Log("stop now");
                // Child 0 is checked before child 1, and only when neither is active does the
                // third branch log.
                if (hit.collider.transform.parent.GetChild(0).gameObject.activeSelf)
                {
                    Debug.Log("ruk jao");
                }
                else if (hit.collider.transform.parent.GetChild(1).gameObject.activeSelf)
                {
                    Debug.Log("ready to go");
                }
                else
                {
                    Debug.Log("gooooooooo");
                }
            }
            
        }
        else
        {
            Debug.Log("chalta reh");
            detctSignal = false;
        }

        if (Physics.Raycast(transform.position, transform.forward, out hit, distance1))
        {
            if ((hit.collider.tag == "sigstop") && (!detctSignal1))
            {
                detctSignal1 = true;
                if (hit.collider.transform.parent.GetChild(0).gameObject.activeSelf)
                {
                    Debug.Log("gameover");
                }
                else if (hit.collider.transform.parent.GetChild(1).gameObject.activeSelf)
                {
                    Debug.Log("gameover not");
                }
                else
                {
                    Debug.Log("gameover not");
                }
            }

        }
        else if(!detctSignal)
        {
            Debug.Log("chalta reh");
            detctSignal1 = false;
        }
	}
}
