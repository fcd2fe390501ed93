/*
 * Drives a car selection screen in which one index, ID, picks the matching entries in the
 * characters, charactersInfo and characterPrices arrays. Each browse method hides the current car,
 * moves ID, shows the new car at the spawn point, refreshes the stat bars and the price, and saves
 * ID as CarID. Ownership and coins live in PlayerPrefs, where a Car key holding 3 means that car
 * is owned. Buying spends coins, selecting an owned car swaps panels, and rewarded ads add 100
 * coins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class CarSelect : MonoBehaviour {

	public Transform spawnPoint;
	public GameObject whatToShowAfterSelect;
	public GameObject whatToHideAfterSelect;
	public GameObject[] characters;
	public GameObject[] charactersInfo;
	public int[] characterPrices;
	public GameObject Lock, Shop, Buy;
	public Image strength;
	public Image spirit;
	public Image armor;
	public static CarSelect inse = null;
	/// <summary>
	/// Index of the car on display, shared by every method and used to index all three parallel
	/// arrays.
	/// </summary>
	private int ID;
	public Text TotalScore;
	public Text CarValue;
	public AudioSource buttonAudioSource;
    private AsyncOperation ao;
    public GameObject Loading;
    public Image loadingRadial;
    public Text loadingText;

    [Header("Rewarded Video")]
    [Space(2)]
    public GameObject inappScreen;
	public GameObject yesRewardedVideo, noRewardedVideo;
	private GameObject tempG;
	void OnEnable()
	{

		// FirstRun holds 3 once setup has run, so this block runs only on the first enable, where
		// it marks car 0 as owned.
		if (PlayerPrefs.GetInt ("FirstRun") != 3) {
			PlayerPrefs.SetInt ("Car0", 3);
			// The first level is open from the start; LevelSelect and LevelCompleted count from it.
			PlayerPrefs.SetInt ("LevelNum1", 1);
			PlayerPrefs.SetInt ("FirstRun", 3);
		}
		// With no saved CarID, GetInt returns 0, so the first car is shown.
		ID = PlayerPrefs.GetInt ("CarID");
		SetGunProperties (ID);
		characters [ID].SetActive (true);
		characters [ID].transform.position = spawnPoint.position;
		charactersInfo [ID].SetActive (true);
		TotalScore.text = PlayerPrefs.GetInt ("Coins").ToString ();
		CarValue.text = characterPrices [ID].ToString ();
		// Lock and Buy are shown only for cars not owned, and the same check is repeated after
		// every change of ID.
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
	

	}
	
	// Update is called once per frame
	void Update ()
    {

        // Polls the flag AdsManager raises after a rewarded video and clears it before paying, so
        // each raised flag grants the 100 coins once.
        if (AdsManager.instance != null && AdsManager.instance.playerSelectionReward)
        {

            AdsManager.instance.playerSelectionReward = false;
            GoogleRewardPlayer();

        }
    }

	public void NextCar()
	{
		buttonAudioSource.Play ();
		characters [ID].SetActive (false);
		charactersInfo [ID].SetActive (false);
		// Clamped at the last index, so pressing next on the last car shows that car again instead
		// of wrapping.
		if(ID<characters.Length-1)
		{
			ID++;
		}
		characters [ID].SetActive (true);
		characters [ID].transform.position = spawnPoint.position;
		charactersInfo [ID].SetActive (true);
		SetGunProperties (ID);
		PlayerPrefs.SetInt ("CarID", ID);
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
		CarValue.text = characterPrices [ID].ToString ();
	}
	/// <summary>
	/// Marks every car as owned, then refreshes the lock state of the shown car, which is now
	/// unlocked.
	/// </summary>
	public void UnLockAllCharacters()
	{
		for (int i = 0; i < characters.Length; i++) {
			PlayerPrefs.SetInt ("Car" + i.ToString(), 3);
		}
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
		CarValue.text = characterPrices [ID].ToString ();

	}
	public void PrevCar()
	{
		buttonAudioSource.Play ();
		characters [ID].SetActive (false);
		charactersInfo [ID].SetActive (false);
		// Clamped at 0, so pressing back on the first car keeps it shown.
		if(ID>0)
		{
			ID--;
		}
		characters [ID].SetActive (true);
		charactersInfo [ID].SetActive (true);
		characters [ID].transform.position = spawnPoint.position;
		SetGunProperties (ID);
		PlayerPrefs.SetInt ("CarID", ID);
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
		CarValue.text = characterPrices [ID].ToString ();
	}
	public void GetGunIndex(int gunID)
	{
		buttonAudioSource.Play ();
		characters [ID].SetActive (false);
		charactersInfo [ID].SetActive (false);
		// Jumps directly to gunID instead of stepping by one, so gunID must be a valid index into
		// all three arrays.
		ID = gunID;
		characters [ID].SetActive (true);
		characters [ID].transform.position = spawnPoint.position;
		charactersInfo [ID].SetActive (true);
		SetGunProperties (ID);
		PlayerPrefs.SetInt ("CarID", ID);
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
		CarValue.text = characterPrices [ID].ToString ();
	}
	/// <summary>
	/// Fixed stat values per car index, each within the 0 to 1 range of Image.fillAmount; an index
	/// above 4 leaves the bars at their previous values.
	/// </summary>
	public void SetGunProperties(int gunID)
	{
		if (gunID == 0) 
		{
			strength.fillAmount = 0.35f;
			spirit.fillAmount = 0.4f;
			armor.fillAmount = 0.4f;
		}
		else if (gunID == 1) 
		{
			strength.fillAmount = 0.45f;
			spirit.fillAmount = 0.5f;
			armor.fillAmount = 0.46f;
		}
		else if (gunID == 2) 
		{
			strength.fillAmount = 0.52f;
			spirit.fillAmount = 0.55f;
			armor.fillAmount = 0.54f;
		}
		else if (gunID == 3) 
		{
			strength.fillAmount = 0.8f;
			spirit.fillAmount = 0.8f;
			armor.fillAmount = 0.8f;
		}
		else if (gunID == 4) 
		{
			strength.fillAmount = 0.9f;
			spirit.fillAmount = 0.8f;
			armor.fillAmount = 1f;
		}
	}
	public void SelectCar()
	{
		buttonAudioSource.Play ();
		// Every car model is hidden even when the car is locked; ResumeSelectedCharacters shows
		// the current one again.
		HideAllCharacters ();
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) {
			PlayerPrefs.SetInt ("CarID",ID);

            whatToShowAfterSelect.SetActive (true);
		
			whatToHideAfterSelect.SetActive (false);
		} 
		else
		{

			Shop.SetActive (true);
			// A locked car cannot be selected, so the shop opens and the device vibrates instead.
			Handheld.Vibrate ();
		}

	}

    public void BuyCar()
    {


        buttonAudioSource.Play();
        // Buying succeeds when the price is at most the coin balance; for example, price 500 with
        // 600 coins leaves 100, while 400 coins opens the shop.
        if (characterPrices[ID] <= PlayerPrefs.GetInt("Coins"))
        {
            PlayerPrefs.SetInt("Car" + ID.ToString(), 3);
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - characterPrices[ID]);
            Lock.SetActive(false);
            Buy.SetActive(false);
            TotalScore.text = PlayerPrefs.GetInt("Coins").ToString();
        }
        else
        {

            Shop.SetActive(true);
            Handheld.Vibrate();
        }
    }
    public void HideAllCharacters()
	{
		for (int i = 0; i < characters.Length; i++) 
		{
			characters [i].SetActive (false);
		}
	}
	/// <summary>
	/// Shows the current car and its UI again without changing ID, undoing what HideAllCharacters
	/// did to it.
	/// </summary>
	public void ResumeSelectedCharacters()
	{

		buttonAudioSource.Play ();
		characters [ID].SetActive (true);
		charactersInfo [ID].SetActive (true);
		characters [ID].transform.position = spawnPoint.position;
		SetGunProperties (ID);
		PlayerPrefs.SetInt ("CarID", ID);
		if (PlayerPrefs.GetInt ("Car" + ID.ToString ()) == 3) 
		{
			Lock.SetActive (false);
			Buy.SetActive (false);
		} 
		else 
		{
			Lock.SetActive (true);
			Buy.SetActive (true);
		}
		CarValue.text = characterPrices [ID].ToString ();
	}

    public void GetFreeCoins()
    {
        buttonAudioSource.Play();
        // Tries Unity Ads first, then the AdMob rewarded video, and falls back to the no-reward
        // panel when neither is ready.
        if (Advertisement.IsReady())
        {

            AdsManager.instance.ShowUnityRewardedVideoForCharacterSelectCoins();

        }
        else if (AdsManager.instance.rewardBasedVideo.IsLoaded())
        {

            AdsManager.instance.ShowAdmobRewardBasedVideo(4);
        }
        else
        {

            NoCharacterSelectionReward();
        }
    }
    /// <summary>
    /// Has the same effect as YesCharacterSelectionReward: adds 100 coins, closes the shop and
    /// shows the in-app screen with its success panel.
    /// </summary>
    void GoogleRewardPlayer()
    {

        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        Shop.SetActive(false);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        TotalScore.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void YesCharacterSelectionReward()
    {

        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 100);
        Shop.SetActive(false);
        inappScreen.SetActive(true);
        yesRewardedVideo.SetActive(true);
        TotalScore.text = PlayerPrefs.GetInt("Coins").ToString();
    }

    /// <summary>
    /// Grants nothing and shows the in-app screen with its no-video panel.
    /// </summary>
    public void NoCharacterSelectionReward()
    {

        Shop.SetActive(false);
        inappScreen.SetActive(true);
        noRewardedVideo.SetActive(true);

    }

    /// <summary>
    /// Loads a scene by build index while filling the radial bar and percent text each frame;
    /// progress 0.45 shows as 45%.
    /// </summary>
    IEnumerator LoadTheLevel(int a)
    {

        ao = SceneManager.LoadSceneAsync(a);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = (int)(ao.progress * 100) + "%";

            // Unity reports 0.9 when loading is done and only activation remains, so the bar is
            // shown full and activation is allowed.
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
    /// Works the same as the index version but loads the scene by name.
    /// </summary>
    IEnumerator LoadTheLevel(string a)
    {

        ao = SceneManager.LoadSceneAsync(a);
        while (!ao.isDone)
        {
            loadingRadial.fillAmount = ao.progress;
            loadingText.text = (int)(ao.progress * 100) + "%";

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
