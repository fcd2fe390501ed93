using UnityEngine;

public class LoadLevelInOpenWorld : MonoBehaviour
{

    public int levelNumber;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        
        if (other.tag == "Player")
        {
            // The prefs are written before RetryButton so they are already set when it runs.
            PlayerPrefs.SetInt("LevelMode", 0);
            PlayerPrefs.SetInt("CarLevelID",levelNumber);
            GameStateManager.instance.RetryButton();
        }
    }
}
