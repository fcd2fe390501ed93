using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using ChartboostSDK;

/// <summary>
/// Keeps the ad networks across scenes. Requests every ad when it starts and again after each one
/// is shown, and hands an earned reward back to the screen that asked for it.
/// </summary>
public class AdsManager : MonoBehaviour {

	public static AdsManager instance;

	[Header("Reward Flags")]
	[Space(2)]
	public bool gameplayNativeReward;
	public bool skipLevelReward;
	public bool doubleReward;
	public bool playerSelectionReward;
	public bool mainMenuReward;
	public bool levelSelectionReward;

	[Header("AdMob")]
	[Space(2)]
	public string rewardedVideoID;
	public string interstitialID;
	public string bannerID;
	public RewardBasedVideoAd rewardBasedVideo;
	InterstitialAd interstitial;
	BannerView bannerView;
	// Which screen asked for the AdMob video: 1 gameplay coins, 2 skip level, 3 double reward,
	// 4 car select, 5 main menu, 6 level select.
	int rewardID;

	void Awake(){
		// A reloaded menu scene brings its own copy; the one kept from before stays.
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		RequestRewardBasedVideo ();
		RequestInterstitial ();
		bannerView = new BannerView (bannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
		Advertisement.Load ("video");
		Advertisement.Load ("rewardedVideo");
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	void RequestRewardBasedVideo(){
		rewardBasedVideo.LoadAd (new AdRequest.Builder ().Build (), rewardedVideoID);
	}

	void RequestInterstitial(){
		interstitial = new InterstitialAd (interstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowAdmobRewardBasedVideo(int id){
		if (rewardBasedVideo.IsLoaded ()) {
			rewardID = id;
			rewardBasedVideo.Show ();
			RequestRewardBasedVideo ();
		}
	}

	void HandleRewardBasedVideoRewarded(object sender, Reward args){
		// The flag is read and cleared by that screen's Update.
		if (rewardID == 1) {
			gameplayNativeReward = true;
		} else if (rewardID == 2) {
			skipLevelReward = true;
		} else if (rewardID == 3) {
			doubleReward = true;
		} else if (rewardID == 4) {
			playerSelectionReward = true;
		} else if (rewardID == 5) {
			mainMenuReward = true;
		} else if (rewardID == 6) {
			levelSelectionReward = true;
		}
		rewardID = 0;
	}

	public void ShowUnityRewardedVideoForGameplayCoins(){
		ShowUnityRewardedVideo (() => FindObjectOfType<GameStateManager> ().GetRewardedForGameplayCoins ());
	}

	public void ShowUnityRewardedVideoForSkipLevel(){
		ShowUnityRewardedVideo (() => FindObjectOfType<GameStateManager> ().SkipTheLevel ());
	}

	public void ShowUnityRewardedVideoForDoubleReward(){
		ShowUnityRewardedVideo (() => FindObjectOfType<GameStateManager> ().DoubleTheReward ());
	}

	public void ShowUnityRewardedVideoForCharacterSelectCoins(){
		ShowUnityRewardedVideo (() => FindObjectOfType<CarSelect> ().YesCharacterSelectionReward ());
	}

	public void ShowUnityRewardedVideoForLevelSelection(){
		ShowUnityRewardedVideo (() => FindObjectOfType<LevelSelect> ().YesLevelSelectReward ());
	}

	public void ShowUnityRewardedVideoForMainMenu(){
		// The mode screen in the Level Selection world uses this path too; it has no MainMenu.
		ShowUnityRewardedVideo (() => {
			MainMenu mainMenu = FindObjectOfType<MainMenu> ();
			if (mainMenu != null) {
				mainMenu.YesMainMenuReward ();
			} else {
				SelectionMood.instance.YesLevelSelectReward ();
			}
		});
	}

	/// <summary>
	/// The reward is paid only when the video was watched to the end.
	/// </summary>
	void ShowUnityRewardedVideo(System.Action reward){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = result => {
			if (result == ShowResult.Finished) {
				reward ();
			}
		};
		Advertisement.Show ("rewardedVideo", options);
		Advertisement.Load ("rewardedVideo");
	}

	public void ShowUnityAd(){
		Advertisement.Show ("video");
		Advertisement.Load ("video");
	}

	public void ShowAdmobInterstitial(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}

	public void ShowChartboostInterstitial(){
		Chartboost.showInterstitial (CBLocation.Default);
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	public void HideAdmobBanner(){
		bannerView.Hide ();
	}
}
