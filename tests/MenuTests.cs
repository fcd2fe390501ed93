/*
 * Drives the CanvasScene menus through Play's Do commands (click, type, wait, toggle, slide, key,
 * one per line) and checks PlayerPrefs, which objects are shown, label texts and the printed lines
 * for ads, vibration, links and scene loads. Reopen reloads the menu scene while the saved
 * PlayerPrefs stay, so a test can set values, reopen and check what the menu reads back on start.
 * Flags are expected throughout as 3 for set and 0 for unset.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu screens of CanvasScene.</summary>
public class MenuTests : Play
{
    static void Reopen() => Engine.LoadNow("CanvasScene");

    /// <summary>
    /// Shows both Unity placements once and then clears the printed lines, so the next video
    /// request is expected to fall through to AdMob and the text Do returns holds only that
    /// request's lines.
    /// </summary>
    static void NoUnityAds()
    {
        Advertisement.Show("video");
        Advertisement.Show("rewardedVideo");
        Engine.Printed.Clear();
    }

    [Fact]
    public void NameIsAskedOnFirstRunOnly()
    {
        // The prompt text is up by 1 s but the input only by 4 s. SetName with no name typed
        // vibrates, keeps the dialog open and plays the button sound once and the music not at
        // all.
        Do("wait 1");
        Assert.Equal("Enter Your Name !", TextOf("nameText"));
        Assert.False(Shown("nameInput"));
        Do("wait 3");
        Assert.True(Shown("nameInput") && Shown("okButton"));
        Assert.Contains("vibrate", Do("click MainMenu SetName"));
        Assert.True(Shown("nameDialouge"));
        Assert.Equal((1, 0), (Get<AudioSource>("buttonAS").played.Count, Get<AudioSource>("musicAS").played.Count));
        // A typed name is saved with NameSet 3, and a reopened menu no longer asks for it.
        Do("type nameInput Alex\nclick MainMenu SetName");
        Assert.Equal("Alex", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal(3, Pref("NameSet"));
        Assert.False(Shown("nameDialouge"));
        Reopen();
        Assert.False(Shown("nameDialouge"));
    }

    [Fact]
    public void MenuAppliesSavedSettings()
    {
        // Read back on open: Resolution 1080 gives 1920 by 1080 full screen, Quality 5 is applied,
        // and AmbientMusic 1, not being 3, hides the music source while AmbientSound 3 shows the
        // button source.
        foreach (var (key, value) in new[] { ("Coins", 250), ("AmbientSound", 3), ("AmbientMusic", 1), ("Quality", 5), ("Resolution", 1080) })
            PlayerPrefs.SetInt(key, value);
        // Starting from 0 proves that the menu sets NeverSleep itself rather than keeping an
        // earlier value.
        Screen.sleepTimeout = 0;
        Reopen();
        Assert.Equal("250", TextOf("scoreText"));
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.True(Shown("buttonAS"));
        Assert.False(Shown("musicAS"));
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
    }

    [Fact]
    public void OtherQualityAndResolutionValuesChangeNothing()
    {
        // The size and level are set by hand first, so a value left unchanged can be told apart.
        // Quality 4 and Resolution 600 leave them alone while Quality 0 is applied, so only some
        // stored values take effect.
        PlayerPrefs.SetInt("Quality", 4);
        PlayerPrefs.SetInt("Resolution", 600);
        Screen.SetResolution(640, 480, false);
        QualitySettings.SetQualityLevel(2, false);
        Reopen();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal((640, 480), (Screen.width, Screen.height));
        PlayerPrefs.SetInt("Quality", 0);
        Reopen();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void WatchedUnityVideoPaysEachScreen()
    {
        // Each watched Unity video adds 100 coins, e.g. 0 to 100 to 200, and updates that screen's
        // own total, which CarSelect shows in TotalScore and the others in scoreText.
        Do("click OnOffManager SetActive CarSelect\nclick OnOffManager SetActive LevelSelect\nclick OnOffManager SetActive SelectionMood");
        foreach (var (screen, total) in new[] { ("MainMenu", "scoreText"), ("CarSelect", "TotalScore"), ("LevelSelect", "scoreText"), ("SelectionMood", "scoreText") })
        {
            int before = Pref("Coins");
            Assert.Contains("ad: unity rewardedVideo", Do("click " + screen + " GetFreeCoins"));
            Assert.Equal(before + 100, Pref("Coins"));
            Assert.Equal((before + 100).ToString(), TextOf(total));
            Assert.True(Shown("inappScreen") && Shown("yesRewardedVideo"));
        }
        // The mode screen in the Level Selection world, where no MainMenu is.
        Engine.LoadNow("Level Selection");
        int had = Pref("Coins");
        Assert.Contains("ad: unity rewardedVideo", Do("wait 0.1\nclick Levels[1] GetFreeCoins"));
        Assert.Equal(had + 100, Pref("Coins"));
        Assert.Equal((had + 100).ToString(), TextOf("scoreText"));
        Assert.True(Shown("yesRewardedVideo"));
    }

    [Fact]
    public void AdmobVideoRaisesTheScreensFlagAndPaysOnce()
    {
        Do("click OnOffManager SetActive CarSelect\nclick OnOffManager SetActive LevelSelect");
        foreach (string screen in new[] { "MainMenu", "CarSelect", "LevelSelect", "SelectionMood" })
        {
            // With Unity used up before every click, AdMob pays 100 after the 0.2 s wait, and once
            // paid no screen's reward flag stays raised.
            NoUnityAds();
            int before = Pref("Coins");
            Assert.Contains("ad: admob rewarded video", Do("click " + screen + " GetFreeCoins\nwait 0.2"));
            Assert.Equal(before + 100, Pref("Coins"));
        }
        var ads = AdsManager.instance;
        Assert.False(ads.mainMenuReward || ads.playerSelectionReward || ads.levelSelectionReward);
    }

    [Fact]
    public void NoVideoOpensTheNoVideoPanel()
    {
        // AdMob's video is used up as well, so only the no-video panel can open and the coins stay
        // at 0.
        NoUnityAds();
        RewardBasedVideoAd.Instance.Show();
        Do("click MainMenu GetFreeCoins");
        Assert.True(Shown("inappScreen") && Shown("noRewardedVideo"));
        Assert.Equal(0, Pref("Coins"));
    }

    [Fact]
    public void InappResultShowsOnePanel()
    {
        string[] panels = { "unlockAll", "yesUnlockedAll", "removeAds", "yesRemoveAds", "inappFailed" };
        // Each purchase result shows exactly one of the five panels and hides the one shown
        // before; InappFailedButton closes them all and inappScreen too.
        Do("click MainMenu ToggleObject unlockAll\nclick MainMenu InappFailed");
        Assert.Equal(new[] { "inappFailed" }, panels.Where(Shown));
        Do("click MainMenu YesNoAdsPurchased");
        Assert.Equal(new[] { "yesRemoveAds" }, panels.Where(Shown));
        Do("click MainMenu YesUnlockAllPurchased");
        Assert.Equal(new[] { "yesUnlockedAll" }, panels.Where(Shown));
        Do("click MainMenu ToggleObject inappScreen\nclick MainMenu InappFailedButton");
        Assert.DoesNotContain(panels.Append("inappScreen"), Shown);
        Engine.LoadNow("MainLevel");
        Do("click GameStateManager YesUnlockAllPurchased");
        Assert.True(Shown("yesUnlockedAll") && !Shown("inappFailed"));
        Do("click GameStateManager InappFailed");
        Assert.True(Shown("inappFailed") && !Shown("yesUnlockedAll"));
    }

    [Fact]
    public void QuitAndLinks()
    {
        // The rate link ends in Application.identifier, Promotion puts its argument in as the id,
        // and Escape prints "quit" and sets Engine.quit.
        Assert.Equal("open URL: http://play.google.com/store/apps/details?id=" + Application.identifier, Do("click MainMenu RateUs"));
        Assert.EndsWith("id=com.other.game", Do("click MainMenu Promotion com.other.game"));
        Assert.StartsWith("open URL: https://play.google.com/store/apps/developer", Do("click MainMenu MoreGames"));
        Assert.StartsWith("open URL: https://www.facebook.com/", Do("click MainMenu FaceBook"));
        Assert.Equal("open URL: https://example.org", Do("click MainMenu OpenURL https://example.org"));
        Assert.Equal("quit", Do("key Escape"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ShowHideHelpers()
    {
        // SetFasle is expected to hide even the OnOffManager that runs it.
        Do("click MainMenu ToggleObject HideItem");
        Assert.False(Shown("HideItem"));
        Do("click OnOffManager SetActive HideItem");
        Assert.True(Shown("HideItem"));
        Do("click HideItem Hide");
        Assert.False(Shown("HideItem"));
        Do("click OnOffManager SetFasle OnOffManager");
        Assert.False(Shown("OnOffManager"));
        Assert.Equal(2, Get<AudioSource>("buttonAudioSource").played.Count);
        Get<Image>("img").color = Color.white;
        // Switching SettingAlphaObjective off and on again brings the image's alpha from 1 (white)
        // down to 0.5.
        Obj("SettingAlphaObjective").SetActive(false);
        Obj("SettingAlphaObjective").SetActive(true);
        Assert.Equal(0.5f, Get<Image>("img").color.a);
        Engine.LoadNow("MainLevel");
        Do("click GameStateManager SetTrue messageImg");
        Assert.True(Shown("messageImg"));
        Do("click GameStateManager ToggleObject messageImg\nclick GameStateManager SetTrue pauseButton\nclick GameStateManager SetFalse pauseButton");
        Assert.False(Shown("messageImg") || Shown("pauseButton"));
    }

    [Fact]
    public void BrowseCarsClampedAtBothEnds()
    {
        // Car 0 is owned from the start (Car0 is 3) and costs 0; the next car, car 1, is locked at
        // 500 and still saved as CarID.
        Do("click OnOffManager SetActive CarSelect");
        Assert.Equal(3, Pref("Car0"));
        Assert.True(Shown("characters[0]") && Shown("charactersInfo[0]") && !Shown("Lock"));
        Assert.Equal((0.35f, "0"), (Get<Image>("strength").fillAmount, TextOf("CarValue")));
        Do("click CarSelect NextCar");
        Assert.True(Shown("characters[1]") && !Shown("characters[0]") && Shown("Lock") && Shown("Buy"));
        Assert.Equal(("500", 1), (TextOf("CarValue"), Pref("CarID")));
        // From car 4, the last of five, six PrevCar steps would reach -2 but stop at 0, so the
        // browsing clamps at both ends.
        Do("click CarSelect GetGunIndex 4\nclick CarSelect NextCar");
        Assert.Equal((4, 1f), (Pref("CarID"), Get<Image>("armor").fillAmount));
        Do(string.Concat(Enumerable.Repeat("click CarSelect PrevCar\n", 6)));
        Assert.Equal(0, Pref("CarID"));
        Do("click CarSelect HideAllCharacters");
        Assert.False(Shown("characters[0]"));
        Do("click CarSelect ResumeSelectedCharacters");
        Assert.True(Shown("characters[0]"));
        Assert.Equal(Obj("spawnPoint").transform.position.z, Obj("characters[0]").transform.position.z);
    }

    [Fact]
    public void BuyCarNeedsItsPriceInCoins()
    {
        // 499 coins is one short of car 1's 500: buying vibrates, opens the Shop and keeps Car1 at
        // 0. With exactly 500 the car is bought, Car1 becomes 3 and the coins drop to 0.
        PlayerPrefs.SetInt("Coins", 499);
        Do("click OnOffManager SetActive CarSelect\nclick CarSelect NextCar");
        Assert.Contains("vibrate", Do("click CarSelect BuyCar"));
        Assert.True(Shown("Shop") && Shown("Lock"));
        Assert.Equal(0, Pref("Car1"));
        PlayerPrefs.SetInt("Coins", 500);
        Do("click CarSelect BuyCar");
        Assert.Equal((3, 0, "0"), (Pref("Car1"), Pref("Coins"), TextOf("TotalScore")));
        Assert.False(Shown("Lock") || Shown("Buy"));
    }

    [Fact]
    public void ChooseOnlyAnOwnedCar()
    {
        // A locked car can't be chosen; once UnLockAllCharacters has set Car0 to Car4 to 3, car 1
        // is taken on to LevelSelect.
        Do("click OnOffManager SetActive CarSelect\nclick CarSelect NextCar");
        Assert.Contains("vibrate", Do("click CarSelect SelectCar"));
        Assert.True(Shown("Shop") && !Shown("LevelSelect"));
        Do("click CarSelect UnLockAllCharacters\nclick CarSelect SelectCar");
        Assert.True(Enumerable.Range(0, 5).All(i => Pref("Car" + i) == 3));
        Assert.True(Shown("LevelSelect") && !Shown("CarSelect"));
        Assert.Equal(1, Pref("CarID"));
    }

    [Fact]
    public void PickAnUnlockedLevel()
    {
        // LevelNum1 3 opens levels 0 to 2 and keeps lock 3, so LoadLevel 3 vibrates while
        // LoadLevel 2 saves CarLevelID 2 and loads MainLevel after 0.1 s, where levels[2] is
        // shown.
        PlayerPrefs.SetInt("LevelNum1", 3);
        PlayerPrefs.SetInt("Coins", 70);
        Do("click OnOffManager SetActive LevelSelect");
        Assert.True(Shown("modeSel") && !Shown("levelsBG"));
        Assert.Equal("70", TextOf("scoreText"));
        Assert.Equal(new[] { false, false, false, true }, Enumerable.Range(0, 4).Select(i => Shown("Locks[" + i + "]")));
        Do("click LevelSelect LevelMode");
        Assert.Equal(3, Pref("LevelMode"));
        Assert.Contains("vibrate", Do("click LevelSelect LoadLevel 3"));
        Do("click LevelSelect LoadLevel 2");
        Assert.True(Shown("Loading"));
        Assert.Contains("scene: MainLevel", Do("wait 0.1"));
        Assert.Equal(2, Pref("CarLevelID"));
        Assert.True(Shown("levels[2]"));
    }

    [Fact]
    public void OpenWorldAndUnlockAll()
    {
        // UnLockAllLevels sets LevelNum1 to 20, opening all 20 locks; OpenWorldMode saves
        // LevelMode 0 before loading.
        Do("click LevelSelect UnLockAllLevels");
        Assert.Equal(20, Pref("LevelNum1"));
        Assert.DoesNotContain(Enumerable.Range(0, 20), i => Shown("Locks[" + i + "]"));
        Assert.Contains("scene: MainLevel", Do("click LevelSelect OpenWorldMode\nwait 0.1"));
        Assert.Equal(0, Pref("LevelMode"));
        Assert.True(Shown("OpenWorld"));
    }

    [Fact]
    public void NightModeIsSavedAfterASettleAndShownAgain()
    {
        // NightMode still reads 0 straight after SetNightMode and 3 only after 0.3 s; a reopened
        // screen shows the toggle on again.
        Do("click OnOffManager SetActive LevelSelect\ntoggle nightMode on\nclick LevelSelect SetNightMode");
        Assert.Equal(0, Pref("NightMode"));
        Do("wait 0.3");
        Assert.Equal(3, Pref("NightMode"));
        Reopen();
        Do("click OnOffManager SetActive LevelSelect");
        Assert.True(Get<Toggle>("nightMode").isOn);
    }

    [Fact]
    public void BackButtonAdsGoRound()
    {
        // adsCounter is static, so it carries over between tests and is reset before use. The back
        // button is expected to cycle Unity video, AdMob, Chartboost and back to Unity.
        LevelSelect.adsCounter = 0;
        string Back() => Do("click LevelSelect AdsOnBackButton");
        Assert.Equal(new[] { "ad: unity video", "ad: admob interstitial", "ad: chartboost interstitial", "ad: unity video" },
            Enumerable.Range(0, 4).Select(_ => Back()));
        // With Unity used up, counter 0 falls to AdMob; at counter 2, just after a Chartboost
        // interstitial was shown, AdMob is shown instead.
        NoUnityAds();
        LevelSelect.adsCounter = 0;
        Assert.Equal("ad: admob interstitial", Back());
        LevelSelect.adsCounter = 2;
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        Engine.Printed.Clear();
        Assert.Equal("ad: admob interstitial", Back());
        Assert.True(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
        // ShowAds 3 stops back-button ads: nothing is printed and the counter returns to 0.
        PlayerPrefs.SetInt("ShowAds", 3);
        Assert.Equal("", Back());
        Assert.Equal(0, LevelSelect.adsCounter);
    }

    [Fact]
    public void ModeScreenLoadsOnlyItsLevelWithAnOwnedCar()
    {
        // With no car owned, LoadLevel 1 and LoadLevel 0 both vibrate, yet level 0 still saves
        // CarLevelID 0. Once Car0 is 3, NightMode picks MainLevelNight or MainLevel.
        PlayerPrefs.SetInt("Coins", 40);
        Do("click OnOffManager SetActive SelectionMood");
        Assert.Equal("40", TextOf("scoreText"));
        Assert.Contains("vibrate", Do("click SelectionMood LoadLevel 1"));
        Assert.Contains("vibrate", Do("click SelectionMood LoadLevel 0"));
        Assert.Equal(0, Pref("CarLevelID"));
        PlayerPrefs.SetInt("Car0", 3);
        PlayerPrefs.SetInt("NightMode", 3);
        Assert.Contains("scene: MainLevelNight", Do("click SelectionMood LoadLevel 0\nwait 0.1"));
        Reopen();
        PlayerPrefs.SetInt("NightMode", 0);
        Assert.Contains("scene: MainLevel", Do("click SelectionMood SelectCar\nwait 0.1"));
        Reopen();
        // LoadTheLevel is expected to load MainLevelNight at once, with no wait, even with
        // NightMode 0.
        Assert.Contains("scene: MainLevelNight", Do("click SelectionMood LoadTheLevel"));
    }

    [Fact]
    public void SensitivityIsRoundedSavedAndLabelled()
    {
        // The slider value is rounded before saving: 2.6 gives 3 (Normal) and 2.5 gives 2 (Slow),
        // the even neighbour; 5 (Super Fast) is read back into the slider on reopen.
        Do("slide slider 2.6\nclick SenstivitySettings Test");
        Assert.Equal((3, "Normal"), (Pref("Senstivity"), TextOf("settingText")));
        Do("slide slider 2.5\nclick SenstivitySettings Test");
        Assert.Equal((2, "Slow"), (Pref("Senstivity"), TextOf("settingText")));
        Do("slide slider 5\nclick SenstivitySettings Test");
        Reopen();
        Assert.Equal((5f, "Super Fast"), (Get<Slider>("slider").value, TextOf("settingText")));
    }

    [Fact]
    public void ControlButtonsClick()
    {
        // Each of the three control buttons plays the button sound once.
        Do("click CarControlsSettings SteeringControls\nclick CarControlsSettings TiltControl\nclick CarControlsSettings ButtonsControls");
        Assert.Equal(3, Get<AudioSource>("buttonAudioSource").played.Count);
    }
}
