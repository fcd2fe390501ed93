/*
 * Button helpers that play a click, then deactivate or activate the given GameObject.
 */
using UnityEngine;

public class OnOffManager : MonoBehaviour {

	public AudioSource buttonAudioSource;

    public void SetFasle(GameObject g)
    {
        buttonAudioSource.Play();
        g.SetActive(false);
    }

    public void SetActive(GameObject g)
    {
        buttonAudioSource.Play();
        g.SetActive(true);
    }
}
