/*
 * Types a string into a UI Text one character at a time, waiting textSpeed seconds before each
 * character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextTyping : MonoBehaviour {

	public Text text;

	/// <summary>
	/// This index is never reset, so a later StartTyping call resumes from where the previous one
	/// stopped and appends to the text already shown.
	/// </summary>
	private int count;

	private char[] line;

    private string w = "this is test script.sjkhskjdgajksgdakjgdajkgdjkagdkjagdkagdkjjgakjgkaj";

	public float textSpeed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartTyping(string s){
		line=s.ToCharArray ();
		StartCoroutine (startType(line));    
	}

	IEnumerator startType(char[] s){
		yield return new WaitForSeconds (textSpeed);
		if (count<s.Length) {
			text.text += s [count].ToString();
			count++;
			StartCoroutine (startType (s));
		} else {
		StopAllCoroutines ();
		}

	}
}
