using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a message into the Text on this object one letter at a time, so a prompt is whole well
/// before the buttons its caller shows 3 to 4 seconds later.
/// </summary>
public class TextTyper : MonoBehaviour {

	public float letterPause = 0.02f;
	Text textComp;

	public void StartTexting(string message){
		textComp = GetComponent<Text> ();
		StopAllCoroutines ();
		StartCoroutine (TypeText (message));
	}

	IEnumerator TypeText(string message){
		textComp.text = "";
		foreach (char letter in message) {
			textComp.text += letter;
			yield return new WaitForSeconds (letterPause);
		}
	}
}
