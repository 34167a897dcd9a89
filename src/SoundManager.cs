using UnityEngine;

public class SoundManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// source1 plays overlapping one-shot clicks. source2 holds only the horn, so Stop never cuts a
	/// click short.
	/// </summary>
	public AudioSource source1,source2;

	public AudioClip buttonclick;

	public AudioClip HornSoundclip;

	public void ButtonClickSound(){
		source1.PlayOneShot (buttonclick);
	}

	/// <summary>
	/// Play restarts the horn from the beginning on every press.
	/// </summary>
	public void HornSound(){
		source2.clip=HornSoundclip;
		source2.Play ();
	}

	public void HornSoundoff(){
		source2.clip=HornSoundclip;
		source2.Stop();
	}
}
