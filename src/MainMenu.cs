/*
 * Runs the main menu. On enable it hides the AdMob banner, keeps the screen awake, shows the coins
 * and reapplies the saved sound, quality and resolution choices from PlayerPrefs. On first run a
 * name dialog types a prompt and reveals its input after a delay, and SetName stores the name and
 * marks it set. Free-coin rewards return either through YesMainMenuReward or when Update sees the
 * mainMenuReward flag. The in-app result methods switch which purchase panel is visible, and the
 * other buttons play a click, then open store or web pages or toggle objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;


public class MainMenu : MonoBehaviour
{

    public GameObject buttonAS;
    public GameObject musicAS;
    /// <summary>
    /// Taken from buttonAS in OnEnable. Every button handler plays it, so OnEnable must run before
    /// any of them.
    /// </summary>
    AudioSource buttonAudioSource;
    public Text scoreText;

    [Header("Name Manager")]
    [Space(2)]
    public GameObject nameDialouge;
    public TextTyper nameText;
    public GameObject nameInput;
    public GameObject okButton;
    string playerName;




    [Header("In App")]
    [Space(2)]
    bool playerReward;
    public GameObject inappScreen;
    public GameObject yesRewardedVideo, noRewardedVideo;
    public GameObject unlockAll, yesUnlockedAll;
    public GameObject removeAds, yesRemoveAds;
    public GameObject inappFailed;
    /// <summary>
    /// buttonAudioSource is fetched before InitializeName, so the cached source exists by the time
    /// the dialog's OK button can be pressed.
    /// </summary>
    private void OnEnable()
    {
        if(AdsManager.instance != null)
        {
            AdsManager.instance.HideAdmobBanner();
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        scoreText.text = PlayerPrefs.GetInt("Coins").ToString();
        buttonAudioSource = buttonAS.GetComponent<AudioSource>();
        InitializeName();
        CheckForInitialSound();
        CheckForQualitySettings();
        CheckForResolutionSetting();
    }

    /// <summary>
    /// NameSet holds 3 once a name is saved. Otherwise the dialog opens, the prompt starts typing
    /// after 0.2 s, and the input field and OK button appear after 4 s.
    /// </summary>
    void InitializeName()
    {
        if (PlayerPrefs.GetInt("NameSet") != 3)
        {
            nameDialouge.SetActive(true);
            Invoke("EnterNameMethod", 0.2f);
            Invoke("ActiveButtons", 4f);
        }
    }

    void EnterNameMethod()
    {

        nameText.StartTexting("Enter Your Name !");

    }
    void ActiveButtons()
    {
        nameInput.SetActive(true);
        okButton.SetActive(true);
    }
    /// <summary>
    /// An empty field only vibrates and keeps the dialog open. A non-empty field saves PlayerName
    /// and sets NameSet to 3, so InitializeName skips the dialog from then on.
    /// </summary>
    public void SetName()
    {

        buttonAudioSource.Play();
        if (nameInput.GetComponent<InputField>().text == string.Empty)
        {

            Handheld.Vibrate();
        }
        else
        {
            playerName = nameInput.GetComponent<InputField>().text;
            PlayerPrefs.SetString("PlayerName", playerName);
            PlayerPrefs.SetInt("NameSet", 3);
            nameDialouge.SetActive(false);
        }
    }

    /// <summary>
    /// The click and music objects are active only when their keys hold 3. An unset key reads 0, so
    /// both stay off until they are switched on in the settings.
    /// </summary>
    void CheckForInitialSound()
    {

        if (PlayerPrefs.GetInt("AmbientSound") == 3)
        {
            buttonAS.SetActive(true);
        }
        else
        {
            buttonAS.SetActive(false);
        }
        if (PlayerPrefs.GetInt("AmbientMusic") == 3)
        {
            musicAS.SetActive(true);
        }
        else
        {
            musicAS.SetActive(false);
        }
    }

    /// <summary>
    /// Only stored levels 0, 3 and 5 are applied; any other value leaves the current quality level.
    /// Passing false leaves expensive changes unapplied.
    /// </summary>
    void CheckForQualitySettings()
    {
        int quality = PlayerPrefs.GetInt("Quality");
        if (quality == 0)
        {
            QualitySettings.SetQualityLevel(quality, false);
        }
        if (quality == 3)
        {
            QualitySettings.SetQualityLevel(quality, false);
        }
        if (quality == 5)
        {
            QualitySettings.SetQualityLevel(quality, false);
        }
    }

    /// <summary>
    /// The saved value is the target height: 506 gives 900x506, 720 gives 1280x720 and 1080 gives
    /// 1920x1080, all fullscreen. Any other value keeps the current resolution.
    /// </summary>
    void CheckForResolutionSetting()
    {
        if (PlayerPrefs.GetInt("Resolution") == 506 || PlayerPrefs.GetInt("Resolution") == 720 || PlayerPrefs.GetInt("Resolution") == 1080)
        {
            if (PlayerPrefs.GetInt("Resolution") == 506)
            {
                Screen.SetResolution(900, 506, true);
            }
            if (PlayerPrefs.GetInt("Resolution") == 720)
            {
                Screen.SetResolution(1280, 720, true);
            }
            if (PlayerPrefs.GetInt("Resolution") == 1080)
            {
                Screen.SetResolution(1920, 1080, true);
            }
        }

    }
    /// <summary>
    /// Escape, which is also the Android back key, quits the app. The reward flag is cleared before
    /// granting, so one raise pays once.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }

        if (AdsManager.instance != null)
        {
            if (AdsManager.instance.mainMenuReward)
            {
                AdsManager.instance.mainMenuReward = false;
                GoogleRewardPlayer();
            }
        }


    }
    /// <summary>
    /// Tries Unity Ads first, then a loaded AdMob rewarded video with argument 5, and otherwise
    /// shows the no-reward panel.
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

    /// <summary>
    /// Adds 100 coins (250 becomes 350) and shows the success panel. GoogleRewardPlayer repeats
    /// this for rewards signalled through the AdsManager flag.
    /// </summary>
    public void YesMainMenuReward()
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
    /// Each of the three result methods leaves exactly one of the five purchase panels active, so
    /// results never overlap. InappFailedButton hides all five panels and the screen itself.
    /// </summary>
    public void InappFailed()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        inappFailed.SetActive(true);
    }

    public void YesNoAdsPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(true);
        inappFailed.SetActive(false);
    }

    public void YesUnlockAllPurchased()
    {
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(true);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        inappFailed.SetActive(false);
    }

    public void InappFailedButton()
    {
        inappScreen.SetActive(false);
        unlockAll.SetActive(false);
        yesUnlockedAll.SetActive(false);
        removeAds.SetActive(false);
        yesRemoveAds.SetActive(false);
        inappFailed.SetActive(false);


    }
    public void Exit()
    {
        buttonAudioSource.Play();
        Application.Quit();
    }
    /// <summary>
    /// Builds the store page from this app's own identifier; Promotion does the same with a
    /// supplied package id.
    /// </summary>
    public void RateUs()
    {
        buttonAudioSource.Play();
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void Promotion(string s)
    {
        buttonAudioSource.Play();
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + s);
    }

    public void MoreGames()
    {
        buttonAudioSource.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

    public void FaceBook()
    {

        buttonAudioSource.Play();
        Application.OpenURL("https://www.facebook.com/SampleDeveloperPage");
    }

    /// <summary>
    /// Flips the target's active state, so one button can both open and close a panel.
    /// </summary>
    public void ToggleObject(GameObject target)
    {
        buttonAudioSource.Play();
        target.SetActive(!target.activeSelf);
    }

    public void OpenURL(string val)
    {
        buttonAudioSource.Play();
        Application.OpenURL(val);

    }



}
