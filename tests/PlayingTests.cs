/*
 * Plays the driving scenes through Play's commands and its Level helper, which as used here starts
 * a level by index with an optional mode (0 being the open world) and mission progress. The tests
 * then check GameStateManager's state, PlayerPrefs, shown objects, texts, time scale and printed
 * lines. Timers, wins and losses, rewarded videos, end-of-level buttons and the open-world mission
 * triggers are covered.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Playing, in MainLevel, MainLevelNight and Level Selection.</summary>
public class PlayingTests : Play
{
    static GameStateManager Game => GameStateManager.instance;

    [Fact]
    public void LevelStartShowsTheChosenLevelsObjective()
    {
        PlayerPrefs.SetInt("AmbientSound", 3);
        // Level 3 shows only levels[3]; after 1.5 s the objective names level 4, the index plus 1,
        // and the level pays 250 with a one-minute timer. Level 19, the last, offers no skip or
        // next button.
        Level(3);
        Assert.True(Shown("levels[3]") && !Shown("levels[2]") && !Shown("OpenWorld"));
        Do("wait 1.5");
        Assert.Equal("Level 4: drive to the finish point.", TextOf("objectiveTextTyperwithOutCutScene"));
        Assert.True(Shown("gameObjectiveScreen") && Shown("SkipLevelButton"));
        Assert.Equal((250, 1f, true), (Game.levelCash, Game.minutes, Game.ambientSound.isOn));
        Level(19);
        Assert.False(Shown("SkipLevelButton") || Shown("SkipLevelButtonObjectiveScreen") || Shown("Lastnextbutton"));
        Level(0, 0);
        Assert.True(Shown("OpenWorld") && !Shown("levels[0]") && !Shown("SkipLevelButton"));
    }

    [Fact]
    public void TestingBuildAndCutScenes()
    {
        PlayerPrefs.SetInt("LevelMode", 3);
        // The build hook marks the loader as testing with levelNumber 8, which shows levels[7]; it
        // is put back before the next load so later scenes build normally.
        Engine.Build = scene =>
        {
            Scenes.Build(scene);
            var loader = Object.FindObjectOfType<LevelLoader>();
            (loader.testingGame, loader.levelNumber) = (true, 8);
        };
        Engine.LoadNow("MainLevel");
        Assert.True(Shown("levels[7]") && !Shown("levels[0]"));
        Engine.Build = Scenes.Build;
        foreach (var (level, skips) in new[] { (1, true), (6, false) })
        {
            Level(level);
            Assert.True(Shown("gameObjectivePanelWithCutScene"));
            Do("click GameStateManager SetFalse gameObjectiveScreen\nwait 4.1");
            Assert.Equal(skips, Shown("gameObjectiveScreen"));
        }
    }

    [Fact]
    public void OkSpawnsTheChosenCarAndStartsTheTimer()
    {
        // CarID 2 spawns a clone of player[2], tagged Player at z -10, and hands it to the aim
        // canvas, the AI manager and the enemies; the controls and the plane follow 1 s later.
        PlayerPrefs.SetInt("CarID", 2);
        Level(2);
        Do("click GameStateManager OkButton");
        GameObject car = Obj("player[2](Clone)");
        Assert.Equal("Player", car.tag);
        Assert.Equal(-10, car.transform.position.z);
        Assert.True(Game.timecheck && Shown("timeBar") && !Shown("gameObjectiveScreen"));
        Assert.Same(car, Get<vControlAimCanvas>("vControlAimCanvas").player);
        Assert.Same(car.transform, AIContoller.manager.player);
        Assert.True(Get<EnemyAI>("EnemyAI").shouldStart);
        Assert.Same(car, Get<EnemyAI>("EnemyAI2").player);
        Assert.False(Get<GameUI>("GameUI").controlsOn || Shown("plane"));
        Do("wait 1");
        Assert.True(Get<GameUI>("GameUI").controlsOn && Shown("plane"));
        Assert.Same(car, Get<MapCanvasController>("MapCanvasController").player);
    }

    [Fact]
    public void UntimedLevelsAndEnemyWaves()
    {
        Level(3);
        // Skipping level 3's cut scene starts no timer; level 5 starts the enemy waves, also
        // untimed.
        Do("click GameStateManager SkipCutScene");
        Assert.False(Shown("timeBar") || Shown("gameObjectiveScreen"));
        Level(5);
        Do("click GameStateManager OkButton");
        Assert.True(Shown("enemyWaveSystem") && Shown("spawnPoint") && Shown(Car));
        Assert.False(Shown("timeBar"));
    }

    [Fact]
    public void CountdownSoundsTheAlarmOnceThenFails()
    {
        Level(0);
        Do("click GameStateManager OkButton");
        (Game.minutes, Game.seconds) = (1, 0.01f);
        Do("wait 0.1");
        Assert.Equal((0f, "00:58"), (Game.minutes, TextOf("timeText")));
        Game.seconds = 11;
        Do("wait 1.9");
        var source = Get<AudioSource>("GameStateManager");
        Assert.Equal(new[] { "alarm" }, source.played.Select(c => c.name));
        Assert.Equal("00:09", TextOf("timeText"));
        Do("wait 9.5");
        Assert.Equal(new[] { "alarm", "loseEffect" }, source.played.Select(c => c.name));
        Assert.True(Shown("levelFailScreen"));
        Assert.Equal(("Time Over.", "00:00"), (TextOf("timesUpText"), TextOf("timeText")));
    }

    [Fact]
    public void FinishWinsTheLevel()
    {
        // RateGame 3 keeps the rate screen away. Finishing level 4, the highest open with
        // LevelNum1 5, pays 300 and raises LevelNum1 to 6, and time slows to 0.05 after 0.6 s.
        // After later finishers and KeypadEnter, coins read 1200 and LevelNum1 stays 6.
        PlayerPrefs.SetInt("RateGame", 3);
        Level(4);
        PlayerPrefs.SetInt("LevelNum1", 5);
        Do("click GameStateManager OkButton\nenter levels[4] " + Car);
        Assert.True(Shown("levelCompletedScreen"));
        Assert.Equal((300, "Cash earned : 300", 6), (Pref("Coins"), TextOf("currentEarnedCash"), Pref("LevelNum1")));
        Assert.Equal(1f, Time.timeScale);
        Do("wait 0.6");
        Assert.Equal(0.05f, Time.timeScale);
        foreach (string winner in new[] { "BombCar", "PoliceCar" })
            Do("enter levels[4] " + winner);
        Do("key KeypadEnter");
        Assert.Equal(1200, Pref("Coins"));
        Assert.Equal(6, Pref("LevelNum1"));
    }

    [Fact]
    public void EnemyLevelIsWonFiveSecondsAfterTheLastEnemy()
    {
        Level(5);
        Do("click GameStateManager OkButton");
        // Killing both enemies logs within 5.2 s, but the completed screen is expected only 5 s
        // after that.
        foreach (string enemy in new[] { "EnemyAI", "EnemyAI2" })
            Do("click " + enemy + " UpdateEnemeyHealth 100");
        Assert.Contains("log: All enemis are killed", Do("wait 5.2"));
        Assert.False(Shown("levelCompletedScreen"));
        Do("wait 5");
        Assert.True(Shown("levelCompletedScreen"));
    }

    [Fact]
    public void RateScreenEveryThirdWinUntilRated()
    {
        // The static counter starts at 1 here, so the 3rd and 6th completions show the rate
        // screen, until YesRate saves RateGame 3.
        GameStateManager.rateScreenCounter = 1;
        Level(0);
        bool[] shown = Enumerable.Range(0, 6).Select(_ =>
        {
            Game.LevelCompleted();
            bool s = Shown("gameRateScreen");
            Game.SetFalse(Obj("gameRateScreen"));
            return s;
        }).ToArray();
        Assert.Equal(new[] { false, false, true, false, false, true }, shown);
        Assert.StartsWith("open URL: http://play.google.com/store/apps/details?id=", Do("click GameStateManager YesRate"));
        Assert.Equal(3, Pref("RateGame"));
        for (int i = 0; i < 3; i++) Game.LevelCompleted();
        Assert.False(Shown("gameRateScreen"));
    }

    [Fact]
    public void OnlyTheHighestLevelUnlocksTheNext()
    {
        // Finishing level 2 below LevelNum1 5, or the open world with LevelNum1 1, leaves
        // LevelNum1 as it was.
        Level(2);
        PlayerPrefs.SetInt("LevelNum1", 5);
        Game.LevelCompleted();
        Assert.Equal(5, Pref("LevelNum1"));
        Level(0, 0);
        PlayerPrefs.SetInt("LevelNum1", 1);
        Game.LevelCompleted();
        Assert.Equal(1, Pref("LevelNum1"));
    }

    [Fact]
    public void PlaneLosesTheLevel()
    {
        Level(2);
        // The plane reaching level 2's finish fails the level with an empty timesUpText, unlike a
        // time-out.
        Do("click GameStateManager OkButton\nwait 1\nenter levels[2] plane");
        Assert.True(Shown("levelFailScreen"));
        Assert.Equal("", TextOf("timesUpText"));
    }

    [Fact]
    public void PauseAndEndButtons()
    {
        Level(0);
        Do("click GameStateManager PauseGame");
        Assert.True(Shown("gamePauseScreen") && Time.timeScale < 0.001f);
        Do("click GameStateManager ResumeGame");
        Assert.True(!Shown("gamePauseScreen") && Time.timeScale == 1);
        // Each end button shows loading and changes scene only at 2 s: nothing by 1.9 s, the load
        // by 2.0 s. The last one, NextButton from level 3, leaves LevelMode 3 and CarLevelID 4.
        foreach (var (button, scene) in new[] { ("RetryButton", "MainLevel"), ("MainMenuButton", "CanvasScene"), ("LevelsButton", "CanvasScene"), ("NextButton", "Level Selection") })
        {
            Level(3);
            Do("click GameStateManager " + button);
            Assert.True(Shown("loading"));
            Assert.DoesNotContain("scene:", Do("wait 1.9"));
            Assert.Contains("scene: " + scene, Do("wait 0.1"));
        }
        Assert.Equal((3, 4), (Pref("LevelMode"), Pref("CarLevelID")));
    }

    [Fact]
    public void PauseMenuSoundToggles()
    {
        Level(0);
        // Each toggle is saved as 3 or 0 and shows or hides the matching audio source.
        Do("toggle ambientSound on\nclick GameStateManager Set_AmbientSound\ntoggle ambientMusic off\nclick GameStateManager Set_AmbientMusic");
        Assert.Equal((3, 0), (Pref("AmbientSound"), Pref("AmbientMusic")));
        Assert.True(Shown("buttonAudioSource") && !Shown("bgMusicAudioSource"));
        Do("toggle ambientSound off\nclick GameStateManager Set_AmbientSound");
        Assert.Equal(0, Pref("AmbientSound"));
        Assert.False(Shown("buttonAudioSource"));
    }

    [Fact]
    public void RewardedVideosInPlay()
    {
        Level(3);
        // PlayRewardVideos adds 100; the double video adds 500, twice level 3's 250, reaching 600;
        // the skip video completes the level and adds 250 more for 850.
        Do("click GameStateManager PlayRewardVideos");
        Assert.Equal(100, Pref("Coins"));
        Assert.True(Shown("yesGameplayAd"));
        Do("click GameStateManager DoubleRewardVideo");
        Assert.Equal((600, "Cash earned : 500"), (Pref("Coins"), TextOf("currentEarnedCash")));
        Do("click GameStateManager SkipLevelWatchVideo");
        Assert.True(Shown("levelCompletedScreen") && !Shown("gameObjectiveScreen") && !Shown("inappScreen"));
        Assert.Equal(850, Pref("Coins"));
        Do("click GameStateManager GameplayAdFailed");
        Assert.False(Shown("yesGameplayAd"));
    }

    [Fact]
    public void AdmobRewardsAndNoVideo()
    {
        Level(3);
        // Unity placements are used up before each button, so every payout comes from AdMob in the
        // same 100, 600, 850 steps.
        foreach (int coins in new[] { 100, 600, 850 })
        {
            Advertisement.Show("video");
            Advertisement.Show("rewardedVideo");
            string button = coins == 100 ? "PlayRewardVideos" : coins == 600 ? "DoubleRewardVideo" : "SkipLevelWatchVideo";
            Assert.Contains("ad: admob rewarded video", Do("click GameStateManager " + button));
            Assert.Equal(coins, Pref("Coins"));
        }
        Assert.True(Shown("levelCompletedScreen"));
        // With no video left anywhere, PlayRewardVideos opens the no-ad panel and pays nothing.
        Advertisement.Show("rewardedVideo");
        RewardBasedVideoAd.Instance.Show();
        Do("click GameStateManager PlayRewardVideos");
        Assert.True(Shown("inappScreen") && Shown("noGameplayAd"));
        Assert.Equal(850, Pref("Coins"));
    }

    [Fact]
    public void RunnerShowsTheMessageForFourSeconds()
    {
        // The runner's message stays up through 3.9 s and is gone at 4.0 s.
        Level(1);
        Do("enter levels[1] Runner");
        Assert.True(Shown("messageImg"));
        Assert.Equal("The runner got away with the bag!", TextOf("messageTxt"));
        Do("wait 3.9");
        Assert.True(Shown("messageImg"));
        Do("wait 0.1");
        Assert.False(Shown("messageImg"));
    }

    [Fact]
    public void OpenWorldSpawnsTheCarAtASpawnPoint()
    {
        // CarID 1 in the open world spawns its clone at the x of one of three spawn markers, which
        // stay hidden.
        PlayerPrefs.SetInt("CarID", 1);
        Level(0, 0);
        GameObject car = Obj("player[1](Clone)");
        Assert.Contains(Enumerable.Range(0, 3), i => Obj("playerSpawnPosition[" + i + "]").transform.position.x == car.transform.position.x);
        Assert.DoesNotContain(Enumerable.Range(0, 3), i => Shown("playerSpawnPosition[" + i + "]"));
        Assert.Same(car, Get<vControlAimCanvas>("vControlAimCanvas").player);
        Assert.Same(car.transform, AIContoller.manager.player);
        Do("wait 1.5");
        Assert.Equal("Explore the city and find a mission.", TextOf("objectiveTextTyperwithOutCutScene"));
    }

    [Fact]
    public void MissionTriggerOffersTheNextMission()
    {
        // Progress 4 offers mission 4, saved as CarLevelID 3; accept appears after 3 s, leaving
        // the trigger hides the offer and shows the marker again, and LoadLevel records MissionL 1
        // and MissionS 0.
        Level(0, 0, 4);
        Do("enter MissionLoader " + Car);
        Assert.True(Shown("fadeImg") && Shown("Don") && Shown("panel") && !Shown("acceptButton"));
        Assert.False(Get<MeshRenderer>("MissionLoader").enabled);
        Assert.Equal(3, Pref("CarLevelID"));
        Do("wait 3");
        Assert.Equal("Mission 4: bring the car to the garage.", TextOf("objectiveTextTyper"));
        Assert.True(Shown("acceptButton"));
        Do("exit MissionLoader " + Car);
        Assert.False(Shown("Don") || Shown("panel") || Shown("acceptButton"));
        Assert.True(Get<MeshRenderer>("MissionLoader").enabled);
        Assert.Contains("scene: Level Selection", Do("click MissionLoader LoadLevel"));
        Assert.Equal((1, 0), (Pref("MissionL"), Pref("MissionS")));
    }

    [Fact]
    public void ObjectiveFollowsProgress()
    {
        // Progress maps to level ids: 0 and 1 both give 0, 2 gives 1, 10 gives 9, and 11 gives -1
        // with no accept button.
        foreach (var (progress, levelId) in new[] { (0, 0), (1, 0), (2, 1), (10, 9), (11, -1) })
        {
            Level(-1, 0, progress);
            Do("enter MissionLoader " + Car + "\nwait 3");
            Assert.Equal(levelId, Pref("CarLevelID"));
            Assert.Equal(levelId >= 0, Shown("acceptButton"));
        }
    }

    [Fact]
    public void LevelTriggerReloadsTheOpenWorld()
    {
        // The open-world level trigger saves LevelMode 0 and CarLevelID 4 and reloads MainLevel
        // within 2 s.
        Level(0, 0);
        Do("enter LoadLevelInOpenWorld " + Car);
        Assert.Equal((0, 4), (Pref("LevelMode"), Pref("CarLevelID")));
        Assert.True(Shown("loading"));
        Assert.Contains("scene: MainLevel", Do("wait 2"));
    }

    [Fact]
    public void LevelSelectionWorldShowsTheChosenCar()
    {
        // CarID 3 spawns player[3] at the hidden playerInsPos; the label reads "Player  4", the id
        // plus 1, and Levels[1] loads MainLevel.
        PlayerPrefs.SetInt("CarID", 3);
        PlayerPrefs.SetInt("CarLevelID", 1);
        PlayerPrefs.SetInt("Car0", 3);
        Engine.LoadNow("Level Selection");
        GameObject car = Obj("player[3](Clone)");
        Assert.Equal(Obj("playerInsPos").transform.position.z, car.transform.position.z);
        Assert.False(Shown("playerInsPos"));
        Assert.True(Shown("wholeLevel") && Shown("players[3]") && !Shown("players[0]") && Shown("Levels[1]"));
        Do("wait 0.1");
        Assert.Equal("Player  4", TextOf("NameLoader"));
        Assert.Contains("scene: MainLevel", Do("click Levels[1] LoadLevel 1\nwait 0.1"));
    }
}
