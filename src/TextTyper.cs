using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextTyper : MonoBehaviour
{
	// This script is made for Unity UI. It is intended to be used with a Dialog Box.

	public float letterPause = 0.2f;
	public Text textt;
	public AudioSource audioSource;
	public AudioClip typingSound;
	string myText;
	
    void Update()
    {

        // This only matches once TypeText has appended every letter; the component then switches
        // off a second later.
        if (textt.text == myText) StartCoroutine(Disable());
        
    }

	IEnumerator Disable()
	{
		yield return new WaitForSeconds(1f);
		enabled = false;
	}
	
    public void StartTexting(string s)
    {
		StopAllCoroutines();
		myText = s;
		// This cleans the text.
        textt.text = string.Empty;
		//This starts your text when you call it with half a second delay.
		Invoke("BeginTyping", 0.5f);
    }

	public void StartTexting(string s, float startDelay)
    {
		//If you want different delays, this is where you call it, if you don't, it works with the code above.
		StopAllCoroutines();
        textt.text = string.Empty;
		myText=s;
		// Invoke finds BeginTyping by its name string, so a rename must change these strings too.
		Invoke("BeginTyping", startDelay);
    }

	public void Stop()
	{
		//And with this you can force it to stop, also before typing has begun.
		CancelInvoke("BeginTyping");
		StopAllCoroutines();
	}

	void BeginTyping()
	{
		StartCoroutine(TypeText());
	}

	IEnumerator TypeText()
	{
		foreach (char letter in myText.ToCharArray())
		{
			textt.text += letter;
			audioSource.PlayOneShot(typingSound);
			// The pause is per letter, so 10 letters at 0.2 take 2 seconds.
			yield return new WaitForSeconds(letterPause);
		}
	}
}
