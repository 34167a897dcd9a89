using UnityEngine;

public class SmoothFollow1 : MonoBehaviour
{
    public Transform target;
    public float distance = 15.0f;
    public float height = 5.0f;

    public float heightDamping = 3.0f;
    public float rotationDamping = 3.0f;

    public bool cameraSwitch;

    private GameObject vehicle;

    public Transform[] cameraSwitchView;

    private int Switch;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The flag is consumed by the next Update, so one press advances exactly one view.
    /// </summary>
    public void CamBtn()
    {
        cameraSwitch = true;
    }

    // Update is called once per frame
    void Update()
    {

        // With no target set, nothing runs, including view switching.
        if (target)
        {
            if (cameraSwitch)
            {

                cameraSwitch = false;
                Switch++;
                // The index wraps to 0 once it passes the last view. For example, with 3 views an
                // index of 3 becomes 0.
                if(Switch>cameraSwitchView.Length-1)
                {
                    Switch = 0;
                    target = cameraSwitchView[Switch].transform;
                }
                else
                {
                    target = cameraSwitchView[Switch].transform;
                }
            }
            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;

            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            var pos = target.position;
            // The rotation is yaw only, so distance is measured along the ground, and height is
            // then applied separately.
            pos -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera
            pos.y = currentHeight;

            transform.position = pos;

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
