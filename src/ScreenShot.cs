using UnityEngine;

public class ScreenShot : MonoBehaviour {
  public int    quality;
    // Use this for initialization
    void Start () {
     // Restores normal game speed in case a previous scene left it changed.
     Time.timeScale = 1;

    }
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            // The index from prefs starts at 0 and rises after each capture, so names keep
            // counting across sessions. quality is passed as the superSize multiplier.
            ScreenCapture.CaptureScreenshot("Screen" + PlayerPrefs.GetInt("Screen") + ".png", quality);
            PlayerPrefs.SetInt("Screen", PlayerPrefs.GetInt("Screen") +1);
        }
        
	}
}
