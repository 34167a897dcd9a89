/*
 * Turns on-screen touch buttons into driving input and game-flow actions for the driving scene.
 * The steering, race, reverse and brake handlers write into the VehicleStandardInput of whichever
 * vehicle was last passed to setDefaultControls, so that call must happen before any of those
 * handlers run. Pause, resume, restart and menu buttons work through Time.timeScale and scene
 * loading. The two control-scheme buttons set the shared Constants flags: Update reads
 * tiltcontrol, and TimeerScript reads starttime.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using DG.Tweening;

public class GameControl : MonoBehaviour
{

    /// <summary>
    /// Stays null until setDefaultControls runs. VehicleManager.Start supplies it, and every
    /// handler that writes steer, forward, reverse or handbrake input depends on it.
    /// </summary>
    private VehicleStandardInput vehiclecontrols;
    public GameObject gearNeutral;
    public GameObject gearDrive;
    public GameObject gearReverse;
    public GameObject controldialoge;
    public GameObject steercontrols;
    /// <summary>
    /// Each GearPress advances this 0, 1, 2, 3 and then wraps back to 0.
    /// </summary>
    private int gearNo=0;

    public SoundManager sound;

    public GameObject backlights;
    public GameObject generalcontrols;

    /// <summary>
    /// When true, the race button follows the gear indicators; when false, it always drives
    /// forward.
    /// </summary>
    public bool isGear;

   public GameObject pauseDialoge;

public GameObject ObjectiveDialoge;

    // Use this for initialization
    void Start()
    {
      AdmobAd.Instance().DestroyBannerAd();
    }

    public void setDefaultControls(GameObject obj){
        vehiclecontrols = obj.GetComponent<VehicleStandardInput>();
        // Looks up a direct child named "backlights" on the given vehicle and replaces any
        // inspector value, so the brake buttons light up the active car.
        backlights = obj.transform.FindChild("backlights").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Constants.tiltcontrol)
        {
            // In tilt mode the accelerometer's x value is written as steering every frame,
            // overwriting whatever the left and right buttons set.
            vehiclecontrols.steerInput = Input.acceleration.x;
        }
    }

    public void GearPress()
    {
        sound.ButtonClickSound();
        // Wraps after the last state, so the fourth press from 0 returns to 0.
        if (gearNo == 3)
        {
            gearNo = 0;
        }
        else
        {
            gearNo = gearNo + 1;
        }

        // States 0 and 2 both show only the neutral indicator, 1 shows drive and 3 shows reverse.
        // Starting from 0, successive presses show drive, neutral, reverse, neutral.
        if (gearNo == 0)
        {
            gearNeutral.SetActive(true);
            gearDrive.SetActive(false);
            gearReverse.SetActive(false);
        }
        else if (gearNo == 1)
        {
            Debug.Log("1");
            gearNeutral.SetActive(false);
            gearDrive.SetActive(true);
            gearReverse.SetActive(false);
        }
        else if (gearNo == 2)
        {
            gearNeutral.SetActive(true);
            gearDrive.SetActive(false);
            gearReverse.SetActive(false);
        }
        else if (gearNo == 3)
        {
            gearNeutral.SetActive(false);
            gearDrive.SetActive(false);
            gearReverse.SetActive(true);
        }
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }


    public void RaceButtonPressed()
    {
        Debug.Log("race button clicked");
        // Gear mode decides from which indicator object is active, not from gearNo. In drive only
        // forwardInput is set, and reverseInput is left as it was.
        if (isGear)
        {
            if (gearDrive.activeSelf)
            {
                Debug.Log("race button clicked");
                vehiclecontrols.forwardInput = 1.0f;
            }
            else if (gearReverse.activeSelf)
            {
                vehiclecontrols.forwardInput = 0.0f;
                vehiclecontrols.reverseInput = 1.0f;
            }
            else
            {
                Debug.Log("race button clicked 000000");
                vehiclecontrols.forwardInput = 0.0f;
                vehiclecontrols.reverseInput = 0.0f;
            }
        }
        else
        {
            vehiclecontrols.forwardInput = 1.0f;
        }
    }

    public void RaceButtonReleased()
    {
        // In gear mode, releasing clears both directions, since the press may have set either one.
        if (isGear)
        {
            vehiclecontrols.forwardInput = 0.0f;
            vehiclecontrols.reverseInput = 0.0f;
        }
        else
        {
            vehiclecontrols.forwardInput = 0.0f;
        }
    }
    public void ReverseButtonPressed()
    {
        Debug.Log("reverse button clicked");
        {
            // Forward is zeroed first so that forward and reverse input are never applied
            // together.
            vehiclecontrols.forwardInput =0.0f;
            vehiclecontrols.reverseInput = 1.0f;
        }
    }
    public void ReverseButtonReleased()
    {
        Debug.Log("reverse button clicked");
        {
            vehiclecontrols.reverseInput = 0.0f;
        }
    }

    public void BreakButtonPressed()
    {
        vehiclecontrols.handbrakeInput = 1.0f;
        // The brake lights follow the handbrake, on for the press and off for the release.
        backlights.SetActive(true);
    }

    public void BreakButtonReleased()
    {
        vehiclecontrols.handbrakeInput = 0.0f;
        backlights.SetActive(false);
    }

    public void NosButtonPressed()
    {

    }

    public void NosButtonReleased()
    {

    }

    public void LeftButtonPressed(GameObject obj)
    {
        // Pressed buttons shrink to 0.8 scale, and the matching release handler restores 1.0.
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        vehiclecontrols.steerInput = -1.0f;
    }

    public void LeftButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        vehiclecontrols.steerInput = 0.0f;
    }

    public void RightButtonPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        vehiclecontrols.steerInput = 1.0f;
    }

    public void RightButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        vehiclecontrols.steerInput = 0.0f;
    }

    public void CameraSwitchPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void CameraSwitchReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
    public void PauseButtonClicked(GameObject obj)
    {
        // A timeScale of 0 freezes deltaTime-driven motion, the TimeerScript countdown and
        // WaitForSeconds waits. Hiding generalcontrols keeps the driving buttons from being
        // pressed while paused.
        ChartBoostAndroid.showInterstitial(null);
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Time.timeScale = 0.0f;
        pauseDialoge.SetActive(true);
        generalcontrols.SetActive(false);
    }
    public void ResumeButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1.0f;
        pauseDialoge.SetActive(false);
        generalcontrols.SetActive(true);
    }
    public void RestartButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        // Time.timeScale is global and survives scene loads, so it is reset to 1 first, or a
        // restart made from the pause dialog would start frozen.
        Time.timeScale = 1.0f;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuClicked(GameObject obj)
    {
        ChartBoostAndroid.showInterstitial(null);
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1.0f;
        Application.LoadLevel(0);
    }

    public void NextLevelButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        Time.timeScale = 1.0f;
        // Reloads the currently loaded scene, the same as RestartButtonClicked.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void objectiveok()
    {
        sound.ButtonClickSound();
        ObjectiveDialoge.SetActive(false);
        generalcontrols.SetActive(true);
    }

    public void TiltControl()
    {
        // Setting starttime lets TimeerScript begin counting down. Tilt mode hides the steering
        // buttons, while ButtonControl shows them and turns accelerometer steering off.
        Constants.starttime = true;
        Constants.tiltcontrol = true;
        controldialoge.SetActive(false);
        steercontrols.SetActive(false);
    }

    public void ButtonControl()
    {
        Constants.starttime = true;
        Constants.tiltcontrol = false;
        controldialoge.SetActive(false);
        steercontrols.SetActive(true);
    }
    public void HornBtnClick(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // The horn loops on the second audio source while the button is held, and HornBtnOff stops
        // it.
        sound.HornSound();
    }
    public void HornBtnOff(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        sound.HornSoundoff();
    }
}
