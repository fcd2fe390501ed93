/*
 * Handles a level-and-car selection screen reached through a static instance. LoadLevel accepts
 * only the level equal to temp, stores it as CarLevelID and hands over to SelectCar. SelectCar
 * checks the car's unlock flag and loads the night or day scene asynchronously with a percentage
 * label. The free-coin and reward methods mirror the main menu's, adding 100 coins and showing the
 * result panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class SelectionMood : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so it points to the most recently awakened SelectionMood.
    /// </summary>
    public static SelectionMood instance;

    AsyncOperation ao;
    public Text loadingText;

    public Text scoreText;

    public GameObject inappScreen;
    public GameObject yesRewardedVideo, noRewardedVideo;

    [Tooltip("Used to Lock Levels.")]
    public int temp;

    public AudioSource buttonAudioSource;
    int ID;

    public GameObject Loading;
    public Image loadingRadial;

    public string LevelNameDay = "MainLevel";
    public string LevelNameNight = "MainLevel";
    private void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void LoadTheLevel()
    {
        Loading.SetActive(true);
        // Loads build index 3 synchronously, without the async progress display.
        SceneManager.LoadScene(3);
        Debug.Log(PlayerPrefs.GetInt("CarLevelID"));
    }

    public void LoadLevel(int id)
    {
        Debug.Log("dfsdf");
        if (id == temp)
        {
            PlayerPrefs.SetInt("CarLevelID", id);

            Debug.Log(PlayerPrefs.GetInt("CarLevelID"));



            SelectCar();
        }
        else
        {
            Handheld.Vibrate();
        }

        buttonAudioSource.Play();
    }

    /// <summary>
    /// A car counts as unlocked when the key "Car" plus ID holds 3. NightMode 3 picks
    /// LevelNameNight, otherwise LevelNameDay; both default to the same scene name.
    /// </summary>
    public void SelectCar()
    {

        buttonAudioSource.Play();
        if (PlayerPrefs.GetInt("Car" + ID.ToString()) == 3)
        {
            Debug.Log(PlayerPrefs.GetInt("CarID"));
           
            Loading.SetActive(true);
            if (PlayerPrefs.GetInt("NightMode") == 3)
            {
                StartCoroutine(LoadTheLevel(LevelNameNight));
            }
            else
            {
                StartCoroutine(LoadTheLevel(LevelNameDay));
            }
        }
        else
        {
            //Car is Locked
            Handheld.Vibrate();
        }

    }


    IEnumerator LoadTheLevel(int a)
    {
        ao = SceneManager.LoadSceneAsync(a);


        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            if (ao.progress == 0.9f)
            {
                loadingRadial.fillAmount = 1;
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Updates only the label. Unity holds progress at 0.9 while activation waits, so the label
    /// jumps to 100% there.
    /// </summary>
    IEnumerator LoadTheLevel(string a)
    {
        ao = SceneManager.LoadSceneAsync(a);


        while (!ao.isDone)
        {
            loadingText.text = ((int)(ao.progress * 100)) + "%";
            if (ao.progress == 0.9f)
            {
                loadingText.text = "100%";
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }

    public void YesLevelSelectReward()
    {

        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }
    void GoogleRewardPlayer()
    {

        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void NoMainMenuReward()
    {
        inappScreen.SetActive(true);
        noRewardedVideo.SetActive(true);
    }

    /// <summary>
    /// Uses the main-menu Unity reward and AdMob argument 5, then falls back to the no-reward
    /// panel.
    /// </summary>
    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForMainMenu();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(5);
        }
        else
        {
            NoMainMenuReward();
        }
    }

}
