/*
 * Runs the in-level flow for one scene. Level managers push the objective, cash reward and time
 * limit in through the static instance, OkButton starts play and spawns the player, and Update
 * counts the timer down until LevelCompleted or TimeFailed shows an end screen. Progress, coins,
 * sound settings and level choice live in PlayerPrefs, with LevelMode 0 for the open world and 3
 * for numbered levels keyed by CarLevelID. Rewarded ads are requested through AdsManager, and some
 * of their results come back as flags that Update polls and clears. Scene changes set
 * Time.timeScale to 1 and wait two seconds behind a loading panel before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameStateManager : MonoBehaviour {

	/// <summary>
	/// Update runs the countdown only while this and useTimeLimit are both true; Start clears it
	/// and OkButton sets it.
	/// </summary>
	public bool timecheck;
	public string mainMenuSceneName = "CanvasScene";

	public string levelSceneName = "Level Selection";
	public GameObject Lastnextbutton;
	public GameObject SkipLevelButton;

	public GameObject SkipLevelButtonObjectiveScreen;

	/// <summary>
	/// Set in Awake so level managers can reach this component from their Start; if several
	/// instances exist, the last one to wake wins.
	/// </summary>
	public static GameStateManager instance;
	/// <summary>
	/// Static, so the count carries across scene loads.
	/// </summary>
	public static int rateScreenCounter=1;

	[Header("Common Objects")]
	[Space(2)]
	public AudioSource buttonAudioSource;
	public AudioSource bgMusicAudioSource;

	//time calculation for stars
	private float startTimeForStars;

	[Header("Objective")]
	[Space(2)]
	public GameObject gameObjectiveScreen;
	public GameObject gameObjectivePanelWithoutCutScene;
	public GameObject gameObjectivePanelWithCutScene;
	public TextTyper objectiveTextTyper;
	public TextTyper objectiveTextTyperwithOutCutScene; 
	public GameObject objectiveButtonSBG;

	[Header("General Game Play")]
	[Space(2)]
	public GameObject pauseButton;
	public GameObject rewardVideoBtn;
	public GameObject messageImg;
	public Text messageTxt;
	/// <summary>
	/// Cleared by LevelCompleted, LevelFailed and TimeFailed, which stops Update from calling
	/// TimeDown again.
	/// </summary>
	private bool useTimeLimit;
	public GameObject timeBar;
	public Text timeText;
	/// <summary>
	/// Countdown state: seconds falls by frame time and wraps to 59 each time a minute is taken
	/// off. The SetLevelObjective methods overwrite both values.
	/// </summary>
	public float seconds = 59;
	public float minutes;
	AudioSource source;
	public AudioClip winEffect;
	public AudioClip loseEffect;
	public AudioClip alarm;
	/// <summary>
	/// Makes the ten-second alarm play once; nothing here resets it, so it plays at most once per
	/// scene load.
	/// </summary>
	bool alarmCheck;

	public GameObject fadeImg;

	[Header("Pause Menu")]
	[Space(2)]
	public GameObject gamePauseScreen;
	public Toggle ambientSound;
	public Toggle ambientMusic;

	[Header("Level Completed")]
	[Space(2)]
	public GameObject levelCompletedScreen;
	public GameObject gameRateScreen;
	public int levelCash;
	public Text currentEarnedCash;

	[Header("Level Failed")]
	[Space(2)]
	public GameObject levelFailScreen;
	public Text timesUpText;

	[Header("In App Menus")]
	[Space(2)]
	public GameObject inappScreen;
	public GameObject unlockAll;
	public GameObject yesUnlockedAll; 
	public GameObject skipLevel;
	public GameObject yesSkipLevel;
	public GameObject removeAds;
	public GameObject yesRemoveAds;
	public GameObject doubleReward;
	public GameObject yesDoubleReward;
	public GameObject inappFailed;
	public GameObject yesGameplayAd;
	public GameObject noGameplayAd;
	public static int adsCounter;
	public GameObject loadingAd;

	[Header("Local Gameplay")]
	[Space(2)]
	bool localGameVariables;


	//loading
	[Header("Loading")]
	[Space(2)]
	AsyncOperation ao;
	public GameObject loading;
	public Image loadingRadial;
	public Text loadingText;


	private void Awake(){
		instance = this;
	}

	void Start () {
		// LevelMode 0 hides only the in-game skip button, while CarLevelID 19 also hides the
		// objective-screen skip button and the next button.
		if (PlayerPrefs.GetInt("LevelMode") == 0 || PlayerPrefs.GetInt ("CarLevelID") == 19) {
			SkipLevelButton.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("CarLevelID") == 19) {
			SkipLevelButtonObjectiveScreen.SetActive (false);
			Lastnextbutton.SetActive (false);
		}

		if (PlayerPrefs.GetInt("LevelMode") == 0) {
			FindObjectOfType<OpenWorld> ().myStart();
		}
 
		timecheck = false;
		source = GetComponent<AudioSource> ();
		timeBar.SetActive (true);
		// The objective buttons stay hidden while the cut-scene panel is showing; ObjShowButtonsBG
		// or CutSceneCompleted shows them later.
		objectiveButtonSBG.SetActive (!gameObjectivePanelWithCutScene.activeSelf);
		rewardVideoBtn.SetActive (false);
		pauseButton.SetActive(true);
		CheckSoundToggles ();
		// Uses minutes and seconds as they stand when Start runs.
		CheckTimeInitially ();
	}

	/// <summary>
	/// Opens the cut-scene objective panel and stores the level's cash and time limit. When
	/// canSkipCutScene is true the buttons appear after three seconds; otherwise they wait for
	/// CutSceneCompleted or ShowPlayButtonDuringObj.
	/// </summary>
	public void SetLevelObjectiveForCutScene(int getLevelCash, bool getUseTime , float getSeconds , float getMinutes , string getLevelObj , bool canSkipCutScene){
		gameObjectiveScreen.SetActive (true);
		gameObjectivePanelWithCutScene.SetActive (true);
		objectiveButtonSBG.SetActive (false);
		useTimeLimit = getUseTime;
		levelCash = getLevelCash;
		seconds = getSeconds;
		minutes = getMinutes;
		if (canSkipCutScene) {
			Invoke ("ObjShowButtonsBG", 3);
		}
		objectiveTextTyper.StartTexting (getLevelObj);
		// Undoes any pause or slow-down left over from an earlier state.
		Time.timeScale = 1;
	}

	/// <summary>
	/// The open world has no time limit, so useTimeLimit is forced off and the cash and timer
	/// values are left as they are.
	/// </summary>
	public void SetLevelObjectiveForOpenWorld(string getLevelObj){
		useTimeLimit = false;
		gameObjectiveScreen.SetActive (true);
		gameObjectivePanelWithoutCutScene.SetActive (true);
		objectiveButtonSBG.SetActive (true);
		objectiveTextTyperwithOutCutScene.StartTexting (getLevelObj);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Invoke counts scaled time, so while the game is paused at timeScale 0.00001 the message
	/// stays up.
	/// </summary>
	public void ShowMessage(string getlevelObj , float time){
		messageTxt.text = getlevelObj;
		messageImg.SetActive (true);
		Invoke ("HideMessage", time);
	}

	void HideMessage(){
		messageImg.SetActive (false);
	}

	public void ShowPlayButtonDuringObj(){
		Invoke ("ObjShowButtonsBG", 3);
	}

	/// <summary>
	/// Same as the cut-scene variant, except the objective buttons show at once.
	/// </summary>
	public void SetLevelObjective(int getLevelCash , bool getUseTime , float getSeconds , float getMinutes , string getLevelObj){
		useTimeLimit = getUseTime;
		levelCash = getLevelCash;
		seconds = getSeconds;
		minutes = getMinutes;
		gameObjectiveScreen.SetActive (true);
		gameObjectivePanelWithoutCutScene.SetActive (true);
		objectiveButtonSBG.SetActive (true);
		objectiveTextTyperwithOutCutScene.StartTexting (getLevelObj);
		Time.timeScale = 1;
	}

	void ObjShowButtonsBG(){
		objectiveButtonSBG.SetActive (true);
	}

	public void CutSceneCompleted(){
		gameObjectiveScreen.SetActive (true);
		objectiveButtonSBG.SetActive (true);
	}

	// Update is called once per frame
	void Update () {

		// Example: minutes 0 and seconds 59 with a time limit run for about a minute of play
		// before TimeFailed fires.
		if (timecheck) {
			if (useTimeLimit) {
				TimeDown ();
			} 
		}

		// Each flag is cleared before its reward runs, so one raised flag grants one reward.
		if (AdsManager.instance != null) {
			if (AdsManager.instance.gameplayNativeReward) {
				AdsManager.instance.gameplayNativeReward = false;
				GoogleRewardPlayerNative();
			}
			if (AdsManager.instance.skipLevelReward) {
				AdsManager.instance.skipLevelReward = false;
				GoogleRewardSkipLevel();
			}
			if (AdsManager.instance.doubleReward) {
				AdsManager.instance.doubleReward = false;
				GoogleRewardDouble();
			}
		}

		//Debug Keys
		if (Input.GetKeyDown (KeyCode.Delete)) {
			// Debug key: erases all saved progress, coins and settings.
			PlayerPrefs.DeleteAll();
		}

		if (Input.GetKeyDown (KeyCode.KeypadEnter)) {
			// Debug key: completes the level at once.
			LevelCompleted ();
		}
	}

	//Game Complete States
	public void LevelCompleted(){
		// Ends the timer, may show the rate screen, unlocks the next level, adds levelCash to
		// Coins and shows the completion screen, then slows time half a second later.
		useTimeLimit = false;

		// RateGame stays below 1 until YesRate stores 3. Trace: a counter of 1 gives 4 % 1 = 0, 2
		// gives 0, and 3 gives 1, so the screen shows on every third completion; the counter is
		// then reset to 0 and the increment below makes it 1.
		if (PlayerPrefs.GetInt ("RateGame") < 1) {
			if (4 % rateScreenCounter == 1) {
				gameRateScreen.SetActive (true);
				rateScreenCounter = 0;
			}
		}

		rateScreenCounter++;

		if (PlayerPrefs.GetInt ("LevelMode") == 3) {
			// Unlocks a level only when the highest unlocked one is finished: CarLevelID 4 with
			// LevelNum1 5 raises LevelNum1 to 6, while replaying level 2 changes nothing.
			if (PlayerPrefs.GetInt ("CarLevelID") + 1 == PlayerPrefs.GetInt ("LevelNum1")) {
				PlayerPrefs.SetInt ("LevelNum1", PlayerPrefs.GetInt ("LevelNum1") + 1);
			}
		}

		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + levelCash);
		currentEarnedCash.text = "Cash earned : " + levelCash.ToString ();
		levelCompletedScreen.SetActive(true);
		// After 0.5 s the game keeps running at 0.05 speed behind the end screen instead of
		// stopping.
		Invoke ("TimeStopper", 0.5f);
	}

	/// <summary>
	/// Adds twice levelCash on top of the amount LevelCompleted already added. With levelCash 100
	/// the total gain is 300 and the label shows 200.
	/// </summary>
	public void DoubleTheReward(){
		inappScreen.SetActive (true);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (true);
		int extraCash = levelCash * 2;
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + extraCash);
		currentEarnedCash.text = "Cash earned : " + extraCash.ToString ();
	}

	/// <summary>
	/// Same as DoubleTheReward; Update calls it when AdsManager raises doubleReward.
	/// </summary>
	void GoogleRewardDouble( ){
		inappScreen.SetActive (true);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (true);
		int extraCash = levelCash * 2;
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + extraCash);
		currentEarnedCash.text = "Cash earned : " + extraCash.ToString ();
	}

	/// <summary>
	/// Closes every overlay and in-app panel, then completes the level, which grants levelCash as a
	/// normal win does.
	/// </summary>
	public void SkipTheLevel(){
		gameObjectiveScreen.SetActive (false);
		levelFailScreen.SetActive (false);
		gamePauseScreen.SetActive (false);
		InappFailedButton ();
		LevelCompleted ();
	}

	/// <summary>
	/// Same steps as SkipTheLevel; Update calls it when AdsManager raises skipLevelReward.
	/// </summary>
	void GoogleRewardSkipLevel(){
		gameObjectiveScreen.SetActive (false);
		levelFailScreen.SetActive (false);
		gamePauseScreen.SetActive (false);
		InappFailedButton ();
		LevelCompleted ();
	}
		

	//level failed states
	public void LevelFailed(){
		// Full speed first, so the 0.5 s TimeStopper delay lasts half a real second even if the
		// game was paused.
		Time.timeScale = 1;
		useTimeLimit = false;
		levelFailScreen.SetActive(true);
		timesUpText.text = string.Empty;
		Invoke ("TimeStopper", 0.5f);
	}

	/// <summary>
	/// TimeDown calls this when the clock reaches zero; it forces the clock label to 00:00.
	/// </summary>
	public void TimeFailed(){
		Time.timeScale = 1;
		useTimeLimit = false;
		levelFailScreen.SetActive(true);
		timesUpText.text = "Time Over.";
		timeText.text = "00:00";
		Invoke ("TimeStopper", 0.5f);
	}

	//pause Menu
	public void PauseGame(){
		DisplayAds ();
		gamePauseScreen.SetActive (true);
		// Near zero rather than zero; ResumeGame restores 1.
		Time.timeScale = 0.00001f;
	}
	//Fade Actions
	public void OnFadeImage(){
		fadeImg.SetActive (true);
	}

	//Common Actions
	public void OkButton(){
		// Starts the timer; the time bar shows only for levels with a time limit.
		Time.timeScale = 1;
		timecheck = true;
		if (useTimeLimit) {
			timeBar.SetActive (true);
		} else {
			timeBar.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("LevelMode") == 3) {
			// A level with enemy waves is run by LevelManager1 instead of LevelManager.
			if (FindObjectOfType<LevelManager1> ()) {
				FindObjectOfType<LevelManager1> ().SpawnPlayer ();
			} else {
				FindObjectOfType<LevelManager>().SpawnPlayer();
			}

			// FindGameObjectsWithTag returns only active objects, and each one must carry an
			// EnemyAI or this loop throws.
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

			for (int i=0 ; i < enemies.Length ; i ++){
				enemies [i].GetComponent <EnemyAI> ().getPlayer ();
				enemies [i].GetComponent <EnemyAI> ().shouldstartmethod ();
			}

			if(GameObject.FindGameObjectWithTag("Enemy") == isActiveAndEnabled){
				FindObjectOfType <EnemyAI> ().getPlayer ();
			}

		}

		rewardVideoBtn.SetActive (true);
		pauseButton.SetActive(true);
		gameObjectiveScreen.SetActive (false);
		if (PlayerPrefs.GetInt ("LevelMode") == 0) {
			Invoke ("spawnhere", 2);
		}

	}
	public void spawnhere(){

	}

	/// <summary>
	/// Leaves the objective screen during a cut scene: it restores full speed, shows the HUD
	/// buttons and tells LevelManager the cut scene is over.
	/// </summary>
	public void SkipCutScene(){
		Time.timeScale = 1;

		if (useTimeLimit) {
			timeBar.SetActive (true);
		} else {
			timeBar.SetActive (false); 
		}
		rewardVideoBtn.SetActive (true);
		pauseButton.SetActive(true);
		FindObjectOfType<LevelManager>().CutSceneCompleted();
		gameObjectiveScreen.SetActive (false);
	}

	public void ResumeGame(){
		Time.timeScale = 1;
		gamePauseScreen.SetActive (false);
	}
	 
	/// <summary>
	/// The time-scale reset matters because WaitForSeconds counts scaled time: at TimeStopper's
	/// 0.05 the two-second wait would last 40 seconds.
	/// </summary>
	public void RetryButton(){
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine(RetryMethod());
	}

	IEnumerator RetryMethod(){
		yield return new WaitForSeconds(2);
		// Reloads the current scene by name, so LevelLoader reads the same LevelMode and
		// CarLevelID again.
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}

	public void MainMenuButton(){
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine(MainMenuMethod());
	}

	IEnumerator MainMenuMethod(){
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene ("CanvasScene");
	}

	public void LevelsButton(){
		DisplayAds ();
		loading.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine(LevelsMethod());
	}

	IEnumerator LevelsMethod(){
		yield return new WaitForSeconds(2);
		Debug.Log (levelSceneName);
		SceneManager.LoadScene (mainMenuSceneName);
	}

	/// <summary>
	/// Moves to the next numbered level: LevelMode becomes 3 and CarLevelID rises by one before the
	/// level scene loads, where LevelLoader turns on levels[CarLevelID].
	/// </summary>
	public void NextButton(){
		DisplayAds ();
		PlayerPrefs.SetInt ("LevelMode", 3);
		PlayerPrefs.SetInt ("CarLevelID", PlayerPrefs.GetInt("CarLevelID")+1);
		loading.SetActive (true);
		Time.timeScale = 1;
		StartCoroutine(NextMethod());
	}

	IEnumerator NextMethod(){
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene (levelSceneName);
		Debug.Log ("Active Scene is " + SceneManager.GetActiveScene ().name + "'.");
	}

	public void YesRate(){
		// Any value of 1 or more keeps LevelCompleted from showing the rate screen again.
		PlayerPrefs.SetInt ("RateGame",3);
		// Opens the store page for this app's identifier.
		Application.OpenURL ("http://play.google.com/store/apps/details?id=" + Application.identifier);
	}



	public void TimeStopper(){
		// Runs the game at 5% speed; everything on scaled time, Invoke and WaitForSeconds
		// included, runs 20 times slower until a button sets the scale back to 1.
		Time.timeScale = 0.05f;
	}

	//Pause Menu 
	public void SetTrue(GameObject target){
		target.SetActive (true);
	}
	  
	public void SetFalse(GameObject target){
		target.SetActive (false);
	}

	public void ToggleObject(GameObject target){
		target.SetActive (!target.activeSelf);
	}

	/// <summary>
	/// Stores 3 for on and 0 for off, the values CheckSoundToggles reads back; turning the toggle
	/// off deactivates the button audio source's object.
	/// </summary>
	public void Set_AmbientSound(){
		if (ambientSound.isOn) {
			PlayerPrefs.SetInt ("AmbientSound", 3);
		} else {
			PlayerPrefs.SetInt ("AmbientSound", 0);  
		} 
		buttonAudioSource.gameObject.SetActive (ambientSound.isOn);
	}

	public void Set_AmbientMusic(){
		if (ambientMusic.isOn) {
			PlayerPrefs.SetInt ("AmbientMusic", 3);  
		} else {
			PlayerPrefs.SetInt ("AmbientMusic", 0);   
		}
		bgMusicAudioSource.gameObject.SetActive (ambientMusic.isOn);   
	} 

	/// <summary>
	/// Only a stored 3 counts as on, so with no saved key both toggles start off.
	/// </summary>
	void CheckSoundToggles(){ 
		if (PlayerPrefs.GetInt("AmbientSound") == 3) {
			ambientSound.isOn = true;
		} else {
			ambientSound.isOn = false;
		}

		if (PlayerPrefs.GetInt("AmbientMusic") == 3) {
			ambientMusic.isOn = true;
		} else {
			ambientMusic.isOn = false;
		}
	}
 	 
	//unity ads	
	void DisplayAds(){
	}
	  
	/// <summary>
	/// Tries Unity Ads first, then the AdMob video with code 1, and shows the no-ad panel if
	/// neither is ready.
	/// </summary>
	public void PlayRewardVideos(){
		buttonAudioSource.Play ();
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForGameplayCoins ();
		} else if (AdsManager.instance.rewardBasedVideo.IsLoaded()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (1);
		} else {
			RewardedVideoFailed ();
		}
	}

	/// <summary>
	/// Grants a flat 100 coins and shows the success panel.
	/// </summary>
	public void GetRewardedForGameplayCoins(){
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100);
		inappScreen.SetActive (true);
		yesGameplayAd.SetActive (true);
	}

	/// <summary>
	/// Handler for AdsManager's gameplayNativeReward flag; grants the same 100 coins.
	/// </summary>
	void GoogleRewardPlayerNative(){
		PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") + 100);
		inappScreen.SetActive (true);
		yesGameplayAd.SetActive (true);
	}

	/// <summary>
	/// Same fallback order as PlayRewardVideos, with AdMob code 2.
	/// </summary>
	public void SkipLevelWatchVideo(){
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForSkipLevel ();
		}else if (AdsManager.instance.rewardBasedVideo.IsLoaded ()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (2);
		} else {
			RewardedVideoFailed ();
		}
	}

	/// <summary>
	/// Same fallback order as PlayRewardVideos, with AdMob code 3.
	/// </summary>
	public void DoubleRewardVideo(){
		if (Advertisement.IsReady ()) {
			AdsManager.instance.ShowUnityRewardedVideoForDoubleReward ();
		}else if (AdsManager.instance.rewardBasedVideo.IsLoaded ()) {
			AdsManager.instance.ShowAdmobRewardBasedVideo (3);
		} else {
			RewardedVideoFailed ();
		}
	}

	/// <summary>
	/// The in-app result methods each hide every panel but one, so a single message shows inside
	/// inappScreen.
	/// </summary>
	public void InappFailed(){
		unlockAll.SetActive (false);
		yesUnlockedAll.SetActive (false);
		skipLevel.SetActive (false);
		yesSkipLevel.SetActive (false);
		removeAds.SetActive (false);
		yesRemoveAds.SetActive (false);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (false);
		inappFailed.SetActive (true);
	}

	public void YesNoAdsPurchased(){
		unlockAll.SetActive (false);
		yesUnlockedAll.SetActive (false);
		skipLevel.SetActive (false);
		yesSkipLevel.SetActive (false);
		removeAds.SetActive (false);
		yesRemoveAds.SetActive (true);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (false);
		inappFailed.SetActive (false);
	}

	public void YesUnlockAllPurchased(){
		unlockAll.SetActive (false);
		yesUnlockedAll.SetActive (true);
		skipLevel.SetActive (false);
		yesSkipLevel.SetActive (false);
		removeAds.SetActive (false);
		yesRemoveAds.SetActive (false);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (false);
		inappFailed.SetActive (false);
	}

	/// <summary>
	/// Closes the in-app screen and hides every panel under it, both gameplay-ad panels included.
	/// </summary>
	public void InappFailedButton(){
		inappScreen.SetActive (false);
		unlockAll.SetActive (false);
		yesUnlockedAll.SetActive (false);
		skipLevel.SetActive (false);
		yesSkipLevel.SetActive (false);
		removeAds.SetActive (false);
		yesRemoveAds.SetActive (false);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (false);
		inappFailed.SetActive (false);
		noGameplayAd.SetActive (false);
		yesGameplayAd.SetActive (false);
	}

	/// <summary>
	/// Also sets time back to full speed.
	/// </summary>
	public void GameplayAdFailed(){
		inappScreen.SetActive (false);
		yesGameplayAd.SetActive (false);
		noGameplayAd.SetActive (false);
		Time.timeScale = 1;
	}

	/// <summary>
	/// Opens the in-app screen with only the no-ad panel visible.
	/// </summary>
	public void RewardedVideoFailed(){
		inappScreen.SetActive (true);
		unlockAll.SetActive (false);
		yesUnlockedAll.SetActive (false);
		skipLevel.SetActive (false);
		yesSkipLevel.SetActive (false);
		removeAds.SetActive (false);
		yesRemoveAds.SetActive (false);
		doubleReward.SetActive (false);
		yesDoubleReward.SetActive (false);
		inappFailed.SetActive (false);
		noGameplayAd.SetActive (true);
	}
		
	//timer stuffs
	public void TimeDown(){
		// When seconds run out, a minute is taken off and seconds wrap to 59; for example, minutes
		// 1 and seconds 0 become minutes 0 and seconds 59. With no minutes left, both stay at 0
		// and the check below calls TimeFailed.
		if (seconds <= 0) {
			seconds = 59;

			if (minutes >= 1) {
				minutes -= 1;
			} else {
				minutes = 0;
				seconds = 0;
				timeText.text = minutes.ToString("f0") + ":0" + seconds.ToString("f0");
			}

		} else {
			seconds -= Time.deltaTime;
			string showMinutes;
			string showSeconds;
			// Pads both parts with a leading zero: minutes 2 and seconds 7.6 show as 02:07.
			if (minutes < 10) {
				showMinutes = "0" + minutes.ToString();
			} else {
				showMinutes = minutes.ToString();
			}

			if(seconds<10){
				showSeconds = "0"+Mathf.FloorToInt(seconds).ToString();
			}else{
				showSeconds = Mathf.FloorToInt(seconds).ToString();
			}

			timeText.text = showMinutes + ":" + showSeconds;
		}

		// Plays the alarm once, when ten seconds or fewer remain in the last minute.
		if (minutes <= 0 && seconds <= 10 && !alarmCheck) {
			alarmCheck = true;
			source.PlayOneShot (alarm);
		}

		// TimeFailed clears useTimeLimit, so Update stops calling this method and the lose sound
		// plays once.
		if (minutes <= 0 && seconds <= 0) {
			source.PlayOneShot (loseEffect);
			TimeFailed();
		}
	} 

	/// <summary>
	/// Total limit in whole seconds for the star rating: minutes 1 and seconds 59 give 119, and
	/// negative parts are ignored.
	/// </summary>
	void CheckTimeInitially(){
		startTimeForStars = 0;
		if (minutes > 0) {
			startTimeForStars += minutes * 60;
		}
		if (seconds > 0) {
			startTimeForStars += seconds;
		}
		startTimeForStars = Mathf.Round (startTimeForStars);
	}

	//loading the level
	IEnumerator LoadTheLevel(int a){
		// Both overloads share ao, so starting a second load replaces the operation being tracked.
		ao = SceneManager.LoadSceneAsync (a);
		while (!ao.isDone) {
			loadingRadial.fillAmount = ao.progress;
			loadingText.text = ((int)(ao.progress * 100f)).ToString () + "%";
			// Unity reports progress only up to 0.9 before a scene activates, so 0.9 is shown as
			// complete and activation is allowed.
			if (ao.progress == 0.9f) {
				loadingRadial.fillAmount = 1;
				loadingText.text = "100%";
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Same as the index overload, but loads the scene by name.
	/// </summary>
	IEnumerator LoadTheLevel(string a){
		ao = SceneManager.LoadSceneAsync (a);
		while (!ao.isDone) {
			loadingRadial.fillAmount = ao.progress;
			loadingText.text = ((int)(ao.progress * 100f)).ToString () + "%";
			if (ao.progress == 0.9f) {
				loadingRadial.fillAmount = 1;
				loadingText.text = "100%";
				ao.allowSceneActivation = true;
			}
			yield return null;
		}
	}
}
