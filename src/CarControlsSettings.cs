/*
 * Holds the control-scheme images, highlight sprites and button sound, and each of the three
 * handlers only plays that sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarControlsSettings : MonoBehaviour
{
    public Image steerImg, tiltImg, buttonsImg;
    public Sprite steerHighlightedSprite, tiltHighlightedSprite, buttonsHighlightedSprite;
    public AudioSource buttonAudioSource;

    void OnEnable()

    {

    }
	
		public void SteeringControls()
	{
buttonAudioSource.Play();
		
	}
	public void TiltControl()
	{
buttonAudioSource.Play();
	
	}
	public void ButtonsControls()
	{
buttonAudioSource.Play();
		
	}

}
