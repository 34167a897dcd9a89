/*
 * Drives the level-select screen: it shows lock overlays past the unlocked count, saves the chosen
 * level in the "levelno" preference, fills a loading bar, and then loads the next scene by build
 * index.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {
	public GameObject levelsLock;
    public SoundManager sound;
    public GameObject lockDialog;

    public GameObject loading;

    public Image loadingbar;

	// Use this for initialization
	void Start () {
        ChartBoostAndroid.showInterstitial(null);
		SetLock ();
	}

	private void SetLock(){
		// On the first run the unlocked count defaults to 1.
		if (!PlayerPrefs.HasKey ("unlocklevelno")) {
			PlayerPrefs.SetInt("unlocklevelno",1);
		}
        // Activates the lock overlays from index unlocklevelno upward. With a value of 3 and 10
        // children, children 3 to 9 show a lock and 0 to 2 are left untouched.
        for (int i = PlayerPrefs.GetInt("unlocklevelno"); i < levelsLock.transform.childCount; i++) {

            levelsLock.transform.GetChild(i).gameObject.SetActive(true);

		}
	}

    public void LevelSelect(int levelnum)
    {
        sound.ButtonClickSound();
        // LevelManager.Start reads this value in the next scene.
        PlayerPrefs.SetInt("levelno",levelnum);
        loading.SetActive(true);
        AdmobAd.Instance().DestroyBannerAd();
        AdmobAd.Instance().HideBannerAd();
        StartCoroutine(loadlevel());
    }

    public void LockClicked()
    {
        sound.ButtonClickSound();
    }
	public void LockDialogeOkBtn(GameObject obj)
	{
        sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		lockDialog.SetActive (false);
	}
    public void Start(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    private IEnumerator loadlevel() {
        yield return new WaitForSeconds(0.02f);
        // Every 0.02 seconds the bar gains 0.01, which takes about 100 steps. Each step starts a
        // fresh coroutine and then ends; once the fill reads exactly 1.0, the next build index
        // loads.
        if (loadingbar.fillAmount != 1.0f)
        {
            loadingbar.fillAmount += 0.01f;
            StartCoroutine(loadlevel());
        }
        else {
            StopAllCoroutines();
            Application.LoadLevel(Application.loadedLevel + 1);
            
        }
    }

    public void BackClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
