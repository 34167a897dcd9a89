/*
 * Runs the main menu: it shows a bottom banner ad on start, and each button shrinks on press,
 * plays the click sound, and then either loads scene 1 or opens an external store page.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScipt : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // The banner stays up until GameControl.Start or LevelSelectionScript.LevelSelect destroys
        // it.
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SMART_BANNER, AdmobAd.AdLayout.BOTTOM);//load the banner ad
        AdmobAd.Instance().ShowBannerAd();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void buttonUnPress(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
    public SoundManager sound;
    public void PlayClicked(GameObject obj)
    {
        
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
		Application.LoadLevel (1);
    }

    public void MoreApps(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Bluefin+Studio");
    }

    public void feedBack(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
		Application.OpenURL ("market://details?id=com.bluefinstudio.TaxiDrivingSimulator2016");
    }


}
