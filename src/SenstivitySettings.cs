/*
 * Shows and saves a 1-to-5 sensitivity setting. OnEnable loads the stored value into the slider
 * and label, and Test rounds the slider, saves it and reloads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SenstivitySettings : MonoBehaviour {
    public Text settingText;
    float sensitivity;
    public Slider slider;
    public AudioSource source;
	// Use this for initialization
	void OnEnable () {
        LoadSettings();
	}

    void LoadSettings()
    {
        // Values outside 1..5, such as the 0 an unset key returns, leave the label text unchanged.
        sensitivity = PlayerPrefs.GetInt("Senstivity");
        slider.value = sensitivity;
        if(sensitivity == 1)
        {
            settingText.text = "Very Slow";
        }
        else if (sensitivity == 2)
        {
            settingText.text = "Slow";
        }
        else if (sensitivity == 3)
        {
            settingText.text = "Normal";
        }
        else if (sensitivity == 4)
        {
            settingText.text = "Fast";
        }
        else if (sensitivity == 5)
        {
            settingText.text = "Super Fast";
        }
    }


    public void Test()
    {
        if(source != null)
        {
            source.Play();
        }

        // Rounding stores whole steps: 3.6 becomes 4, which shows as Fast.
        PlayerPrefs.SetInt("Senstivity", Mathf.RoundToInt(slider.value));
        LoadSettings();
    }
}
