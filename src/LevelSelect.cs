/*
 * Drives a level-selection menu. On enable it restores the night-mode toggle, hides the lock
 * overlays of reached levels, shows the coin count and returns to the mode panel. Level buttons
 * call LoadLevel, which loads LevelNameDay asynchronously while a radial bar and a percent label
 * follow the progress. Progress, coins, night mode and mode choice all live in PlayerPrefs, where
 * 3 marks a flag as on. Rewarded coins arrive through YesLevelSelectReward, or when Update sees
 * AdsManager's levelSelectionReward flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class LevelSelect : MonoBehaviour
{

    /// <summary>
    /// Static, so it is shared by every LevelSelect and kept across scene loads. It cycles 0, 1, 2
    /// to pick which ad network serves the next back-button interstitial.
    /// </summary>
    public static int adsCounter = 0;
    public GameObject modeSel;
  
    public GameObject levelsBG;
    public GameObject[] Locks;
    public Text scoreText;
    [Tooltip("Used to Lock Levels.")]
    public int temp;

    public Toggle nightMode;

    public AudioSource buttonAudioSource;

    public string LevelNameDay = "MainLevel";

    int ID;

    /// <summary>
    /// A missing NightMode key reads as 0, so the toggle stays off until 3 is saved. The level
    /// panel is hidden and the mode panel shown on every enable, so the menu always reopens at mode
    /// choice.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("NightMode") == 3)
        {
            nightMode.isOn = true;
        }
        else
        {
            nightMode.isOn = false;
        }
        CheckLocks();
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
        levelsBG.SetActive(false);
        modeSel.SetActive(true);


    }

    /// <summary>
    /// Polls the flag that AdsManager raises. The flag is cleared before the reward is granted, so
    /// each raise pays 100 coins once.
    /// </summary>
    void Update()
    {
        if (AdsManager.instance != null)
        {
            if (AdsManager.instance.levelSelectionReward)
            {
                AdsManager.instance.levelSelectionReward = false;
                GoogleRewardPlayer();
            }
        }


    }

    /// <summary>
    /// Hides the first temp lock overlays. With LevelNum1 = 3 the loop runs i = 0..3 and hides
    /// Locks[0], Locks[1] and Locks[2]; the pass where i == temp does nothing.
    /// </summary>
    public void CheckLocks()
    {
        temp = PlayerPrefs.GetInt("LevelNum1");
        for (int i = 0; i <= temp; i++)
        {
            if (temp > i)
            {
                Locks[i].SetActive(false);
            }

        }
    }

    public void LevelMode()
    {
        PlayerPrefs.SetInt("LevelMode", 3);
    }

    AsyncOperation ao;
    public GameObject Loading;
    public Image loadingRadial;
    public Text loadingText;
    /// <summary>
    /// Saves LevelMode 0 before the day scene loads; LevelMode() saves 3 instead, recording which
    /// mode was picked.
    /// </summary>
    public void OpenWorldMode()
    {
        PlayerPrefs.SetInt("LevelMode", 0);
        StartCoroutine(LoadTheLevel(LevelNameDay));
        Loading.SetActive(true);
    }

    [Header("In App Menu")]
    [Space(2)]
    public GameObject inappScreen;
    public GameObject yesRewardedVideo, noRewardedVideo;
    /// <summary>
    /// Tries Unity Ads first, then a loaded AdMob rewarded video with argument 6, and shows the
    /// no-reward panel when neither is ready. The coins are granted later through a reward
    /// callback, not here.
    /// </summary>
    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        if (Advertisement.IsReady())
        {
            AdsManager.instance.ShowUnityRewardedVideoForLevelSelection();
        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {
            AdsManager.instance.ShowAdmobRewardBasedVideo(6);
        }
        else
        {
            NoLevelSelectReward();
        }
    }

    /// <summary>
    /// Adds 100 coins (250 becomes 350), shows the success panel and refreshes the label.
    /// GoogleRewardPlayer does the same for rewards signalled through the AdsManager flag.
    /// </summary>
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

    public void NoLevelSelectReward()
    {
        inappScreen.SetActive(true);
        noRewardedVideo.SetActive(true);
    }


    /// <summary>
    /// Saving Locks.Length as LevelNum1 makes this and every later CheckLocks hide all overlays. It
    /// also lets LoadLevel accept every index of Locks.
    /// </summary>
    public void UnLockAllLevels()
    {
        PlayerPrefs.SetInt("LevelNum1", Locks.Length);
        temp = PlayerPrefs.GetInt("LevelNum1");
        for (int i = 0; i <= temp; i++)
        {
            if (temp > i)
            {
                Locks[i].SetActive(false);
            }

        }
    }

    /// <summary>
    /// With temp = 3, ids 0 to 2 store CarLevelID and start loading, while id 3 only vibrates. The
    /// click sound plays in both cases.
    /// </summary>
    public void LoadLevel(int id)
    {
        if (id < temp)
        {
            PlayerPrefs.SetInt("CarLevelID", id);

            StartCoroutine(LoadTheLevel(LevelNameDay));
            Loading.SetActive(true);
        }
        else
        {
            Handheld.Vibrate();
        }

        buttonAudioSource.Play();
    }

    public void SetNightMode()
    {
        buttonAudioSource.Play();
        StartCoroutine(SaveNightMode());
    }

    /// <summary>
    /// The toggle is read after a 0.3 second wait, so the saved value is its state at that moment
    /// rather than at the click.
    /// </summary>
    IEnumerator SaveNightMode()
    {

        yield return new WaitForSeconds(0.3f);
        if (nightMode.isOn == true)
        {
            PlayerPrefs.SetInt("NightMode", 3);
        }
        else
        {
            PlayerPrefs.SetInt("NightMode", 0);
        }
    }


    //*************For BackButton
    public void AdsOnBackButton()
    {
        // Does nothing when ShowAds is 3. Otherwise step 0 prefers Unity Ads over AdMob and step 1
        // always uses AdMob. Step 2 prefers a cached Chartboost interstitial; when it falls back
        // to AdMob it requests one to cache, then the counter returns to 0.
        if (PlayerPrefs.GetInt("ShowAds") != 3)
        {
            if (adsCounter == 0)
            {
                if (Advertisement.IsReady())
                {
                    AdsManager.instance.ShowUnityAd();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                }
                adsCounter = 1;
            }
            else if (adsCounter == 1)
            {


                AdsManager.instance.ShowAdmobInterstitial();
                adsCounter = 2;
            }
            else if (adsCounter == 2)
            {

                if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
                {
                    AdsManager.instance.ShowChartboostInterstitial();
                }
                else
                {
                    AdsManager.instance.ShowAdmobInterstitial();
                    ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
                }
                adsCounter = 0;
            }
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
    /// Updates the bar and label each frame: progress 0.456 fills 0.456 and shows "45%", because
    /// the cast truncates. Unity holds progress at 0.9 while activation waits, so at that value the
    /// bar is forced full and activation is allowed.
    /// </summary>
    IEnumerator LoadTheLevel(string a)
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
}
