/*
 * Plays each level scene through the host and checks the gameplay rules end to end: the countdown
 * and time-out, pausing, completion rewards and unlocking, crash and respawn, reward videos,
 * sounds, achievements and trip records. Tests drive the game by touching named trigger objects,
 * setting the player's speed and advancing time. They read results from UI objects, static flags
 * and PlayerPrefs. Whether the player's train is stopping is read from the player track's
 * acceleration and brake forces.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using ZenFulcrum.Track;

public class LevelTests : GameTest
{
    /// <summary>
    /// SELECTED_LEVEL and SOUND are written before Host.Start so the scene reads them as it loads;
    /// the test for silent sound starts its scene directly so it can set SOUND to OFF.
    /// </summary>
    static UIManagerGamePlay Level(int level)
    {
        PlayerPrefs.SetInt("SELECTED_LEVEL", level);
        PlayerPrefs.SetString("SOUND", "ON");
        Host.Start("_Level" + level);
        return Find<UIManagerGamePlay>();
    }

    static Track PlayerTrack => GameObject.Find("PlayerTrack").GetComponent<Track>();

    static GameObject Engine => GameObject.FindWithTag("player_engine");

    /// <summary>
    /// Braking means the drive force is zero and the brake force is positive; a track with both
    /// forces at zero does not count.
    /// </summary>
    static bool Braking => PlayerTrack.acceleration.maxForce == 0f && PlayerTrack.brakes.maxForce > 0f;

    [Fact]
    public void TimerCountsDownAndTimesOut()
    {
        var ui = Level(2);
        Assert.Equal(1000, ui._givenLevelPrizeCash);
        Assert.Equal(400, ui._givenLevelXP);
        Assert.Equal("01 : 59", ui._leveltimer.text);
        Wait(1);
        Assert.Equal("01 : 58", ui._leveltimer.text);
        // Cutting the play time to 1 s makes the next two seconds run the timer out. The track
        // then brakes, the fail flag is set, and the fail panel shows the time-out image and
        // second-chance button in place of the gameplay panel.
        ui._givenPlayTime = 1;
        Wait(2);
        Assert.True(Braking);
        Assert.True(LevelFailed._levelFail);
        Assert.True(ui._levelFailPanel.activeSelf && ui._timeOutImage.activeSelf && ui._2ndChanceButton.activeSelf);
        Assert.False(ui._GamePlayPanel.activeSelf);
    }

    [Fact]
    public void LevelOneHasItsOwnEightySecondTimer()
    {
        var ui = Level(1);
        var timer = Find<AllLevelTimer>();
        // Level 1 is timed by AllLevelTimer: at 80.5 s it already reads 00 : 00, but the fail
        // panel appears only within the next second.
        Wait(80.5f);
        Assert.Equal("00 : 00", timer._leveltimer.text);
        Assert.False(ui._levelFailPanel.activeSelf);
        Wait(1);
        Assert.True(ui._levelFailPanel.activeSelf && ui._timeOutImage.activeSelf);
        Level(1);
        // Stopping this timer keeps the level from timing out over the next 82 s.
        Do("AllLevelTimer.StopTimerAfterComplete");
        Wait(82);
        Assert.False(Find<UIManagerGamePlay>()._levelFailPanel.activeSelf);
        ui = Level(1);
        timer = Find<AllLevelTimer>();
        // After a crash, the later time-out neither swaps in the time-out image nor offers a
        // second chance.
        Do("touch CrashPoint");
        Wait(85);
        Assert.True(ui._crashedImage.activeSelf);
        Assert.False(ui._timeOutImage.activeSelf || ui._2ndChanceButton.activeSelf);
        // The respawn reward restarts the level-1 timer, so one second later it reads 01 : 19.
        Do("RespwanWatchVideoWhenCrashedShowReward");
        Wait(1);
        Assert.Equal("01 : 19", timer._leveltimer.text);
    }

    [Fact]
    public void PauseFreezesTheLevelAndItsButtonsWork()
    {
        var ui = Level(2);
        Do("PauseGame");
        Assert.True(ui._pausePanel.activeSelf);
        Assert.True(AudioListener.pause);
        // The countdown does not move while paused: it still reads 01 : 59 after two seconds.
        Wait(2);
        Assert.Equal("01 : 59", ui._leveltimer.text);
        Do("PauseSoundButton");
        Assert.Equal("OFF", PlayerPrefs.GetString("SOUND"));
        // The pause sound button's x position marks its state: 148 while off, 98 while on.
        Assert.Equal(148f, ui._pauseSoundButton.GetComponent<RectTransform>().localPosition.x);
        Do("PauseSoundButton");
        Assert.Equal(98f, ui._pauseSoundButton.GetComponent<RectTransform>().localPosition.x);
        Do("PauseResumeGame");
        Assert.False(ui._pausePanel.activeSelf || AudioListener.pause);
        Assert.Equal(1f, Time.timeScale);
        // Reload prints that a video ad played, and within a second the scene reloads with a new
        // UIManagerGamePlay.
        Assert.Contains("Ad played: video", Do("PauseReloadButton"));
        Wait(1);
        Assert.Equal("_Level2", Scene);
        Assert.NotSame(ui, Find<UIManagerGamePlay>());
        Do("PauseGame");
        Do("PauseHomeButton");
        Assert.Equal("Main Menu", Scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CompletingBanksCashAndXpAndOpensTheNextLevel()
    {
        // Worked example: 100 coins plus level 1's 500 prize gives 600, and 0 XP plus 400 gives
        // 400. The distance and time shown are TempDistance and TempTime with Km and sec appended.
        PlayerPrefs.SetInt("TOTAL_COIN", 100);
        PlayerPrefs.SetString("TempDistance", "1.50");
        PlayerPrefs.SetString("TempTime", "90");
        var ui = Level(1);
        // Completion brakes the train and unlocks level 2 at once, but the complete panel appears
        // only after a delay.
        Do("touch CompletePoint");
        Assert.True(Braking);
        Assert.Equal(2, Pref("COMPLETED_LEVEL"));
        Assert.False(ui._levelCompletePanel.activeSelf);
        Wait(1);
        Assert.True(ui._levelCompletePanel.activeSelf);
        Assert.Equal("500", ui._levelCmpltCashValue.text);
        Assert.Equal("400", ui._levelCmpltXp.text);
        Assert.Equal("1.50 Km", ui._levelCmpltDistanceValue.text);
        Assert.Equal("90 sec", ui._levelCmpltTimeValue.text);
        Assert.Equal(600, Pref("TOTAL_COIN"));
        Assert.Equal(400, Pref("TOTAL_XP"));
        // Ninety seconds is longer than level 1's eighty-second timer, so this shows that
        // completion also stops the time-out.
        Wait(90);
        Assert.False(ui._levelFailPanel.activeSelf);
        Assert.True(ui._nextButton.activeSelf);
        Do("NextLevel");
        Wait(1);
        Assert.Equal("_Level2", Scene);
        Assert.Equal(2, Pref("SELECTED_LEVEL"));
    }

    [Fact]
    public void CompletedLevelUnlocksUpToTenAndNeverLowers()
    {
        // COMPLETED_LEVEL only rises: completing level 2 leaves 5 in place, and completing level
        // 10 stores 10 with no next button.
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 5);
        Level(2);
        Do("touch CompletePoint");
        Assert.Equal(5, Pref("COMPLETED_LEVEL"));
        var ui = Level(10);
        Do("touch CompletePoint");
        Wait(1);
        Assert.Equal(10, Pref("COMPLETED_LEVEL"));
        Assert.False(ui._nextButton.activeSelf);
        int xp = Pref("TOTAL_XP");
        // A second touch after level 10 is complete adds no XP, so the reward is banked once per
        // load.
        Do("touch CompletePoint");
        Wait(2);
        Assert.Equal(xp, Pref("TOTAL_XP"));
    }

    [Fact]
    public void CashDoublerBanksThePrizeAgain()
    {
        var ui = Level(1);
        Do("touch CompletePoint");
        Wait(1);
        // The doubler video swaps the claim button for its used state. Once the reward arrives,
        // the 500 prize is banked again, 500 + 500 = 1000, and the shown cash doubles.
        Do("CashDoublerWatchVideo");
        Assert.False(ui.ClaimActive.activeSelf);
        Assert.True(ui.ClaimActiveDul.activeSelf);
        Do("wait 0");
        Assert.Equal(1000, Pref("TOTAL_COIN"));
        Assert.Equal("1000", ui._levelCmpltCashValue.text);
    }

    [Fact]
    public void CrashOffersARespawnThenShowsTheCrashedScreen()
    {
        var ui = Level(1);
        var crash = GameObject.Find("CrashPoint");
        // A crash sets the fail flag, makes the engine's Rigidbody kinematic and plays the crash
        // sound. It then runs a respawn countdown: sprite 0 at once, sprite 1 by 1.4 s, and by 4.1
        // s the crashed screen with retry and home buttons.
        Do("touch CrashPoint");
        Assert.True(LevelFailed._levelFail);
        Assert.True(Engine.GetComponent<Rigidbody>().isKinematic);
        Assert.True(crash.GetComponent<AudioSource>().isPlaying);
        Assert.True(ui._levelFailPanel.activeSelf && ui._respawnImage.activeSelf);
        Assert.False(ui._crashedImage.activeSelf || ui._failRetryButton.activeSelf);
        Assert.Same(ui._countDownImage[0], ui._timeSprite.sprite);
        Wait(1.4f);
        Assert.Same(ui._countDownImage[1], ui._timeSprite.sprite);
        Wait(2.7f);
        Assert.False(ui._respawnImage.activeSelf);
        Assert.True(ui._crashedImage.activeSelf && ui._failRetryButton.activeSelf && ui._failHomeButton.activeSelf);
    }

    [Fact]
    public void RespawnVideoPutsTheTrainsBackAndRestarts()
    {
        var ui = Level(1);
        var ai = GameObject.FindWithTag("ai_engine");
        // Both trains are moved first, so the respawn can be seen to put the player back at z 0
        // and the AI train at z 500.
        Engine.transform.position = new Vector3(0f, 0f, 300f);
        ai.transform.position = new Vector3(0f, 0f, 310f);
        Do("touch CrashPoint");
        Do("RespwanWatchVideoWhenCrashedShowReward");
        // The respawn leaves REWARD_VIDEO at 3 and _userTime at 210, clears the fail flag and the
        // kinematic state, and shows the gameplay panel again.
        Assert.Equal(3, Pref("REWARD_VIDEO"));
        Do("wait 0");
        Assert.Equal(210f, ui._userTime);
        Assert.False(LevelFailed._levelFail || Engine.GetComponent<Rigidbody>().isKinematic);
        Assert.False(ui._levelFailPanel.activeSelf);
        Assert.True(ui._GamePlayPanel.activeSelf);
        Assert.Equal(0f, Engine.transform.position.z);
        Assert.Equal(500f, ai.transform.position.z);
        // Right after respawn the player's track drives with a target speed below -5 and no
        // brakes. Three seconds later it is braking and the timer has moved.
        Assert.True(PlayerTrack.acceleration.targetSpeed < -5f);
        Assert.Equal(0f, PlayerTrack.brakes.maxForce);
        var shown = ui._leveltimer.text;
        Wait(3);
        Assert.True(Braking);
        Assert.NotEqual(shown, ui._leveltimer.text);
    }

    [Fact]
    public void SecondChanceVideoResumesWithSixtySeconds()
    {
        var ui = Level(2);
        // A play time of zero times level 2 out within a second. The second-chance video then
        // clears the failure and restarts the timer showing 00 : 59.
        ui._givenPlayTime = 0;
        Wait(1);
        Do("AddMoreTime2ndChanceWatchVideo");
        Do("wait 0");
        Assert.False(LevelFailed._levelFail);
        Assert.False(ui._levelFailPanel.activeSelf);
        Assert.True(ui._GamePlayPanel.activeSelf);
        Assert.Equal("00 : 59", ui._leveltimer.text);
        ui = Level(1);
        // On level 1, 82 s runs AllLevelTimer out, and the second chance restarts that timer too:
        // it reads 00 : 49 ten seconds later.
        Wait(82);
        Do("AddMoreTime2ndChanceWatchVideo");
        Wait(10);
        Assert.Equal("00 : 49", ui._leveltimer.text);
    }

    [Fact]
    public void FailRetryReloadsAndFailHomeGoesToTheMenu()
    {
        var ui = Level(1);
        Do("touch CrashPoint");
        Assert.Contains("Ad played: video", Do("FailRetry"));
        Wait(1);
        Assert.Equal("_Level1", Scene);
        Assert.NotSame(ui, Find<UIManagerGamePlay>());
        // With OfferPromp at 1, going home from the fail panel prints no ad.
        PlayerPrefs.SetInt("OfferPromp", 1);
        Assert.DoesNotContain("Ad played", Do("FailHome"));
        Assert.Equal("Main Menu", Scene);
    }

    [Fact]
    public void FreeCashInGamePaysForAVideo()
    {
        Level(1);
        // Starting from empty prefs, one finished free-cash video pays 200 coins, which can be
        // read once wait 0 has been played.
        Do("FreeCashGamePage");
        Do("wait 0");
        Assert.Equal(200, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void AITrainStartsOnce()
    {
        Level(1);
        var start = GameObject.Find("AITrainStartPoint").GetComponent<AITrainStartPoint>();
        // The first touch starts the AI train with speed and force 10 and brakes off, and turns
        // its signal red. After the target speed is zeroed by hand, a second touch leaves it at
        // zero.
        Do("touch AITrainStartPoint");
        Assert.Equal(10f, start.aiTrainTrack.acceleration.targetSpeed);
        Assert.Equal(10f, start.aiTrainTrack.acceleration.maxForce);
        Assert.Equal(0f, start.aiTrainTrack.brakes.maxForce);
        Assert.True(AITrainStartPoint._signalRed);
        Assert.Equal(1f, start.signal.GetComponent<MeshRenderer>().material.color.r);
        start.aiTrainTrack.acceleration.targetSpeed = 0f;
        Do("touch AITrainStartPoint");
        Assert.Equal(0f, start.aiTrainTrack.acceleration.targetSpeed);
    }

    [Fact]
    public void SoundsPlayByTheirRules()
    {
        Level(1);
        var engineSound = Engine.GetComponent<AudioSource>();
        var engine = Engine.GetComponent<MyTrainSound>();
        var announcement = GameObject.Find("StationAnnoucement").GetComponent<AudioSource>();
        var aiSound = GameObject.Find("AISoundPlayPoint").GetComponent<AudioSource>();
        // Engine clips follow speed: 2 selects _audioClip4 and 9.5 selects _audioClip12. At 0.5
        // the engine source is disabled and the station announcement plays until it is paused.
        // When the AI engine touches the AI sound point, that sound plays and the point's collider
        // is disabled.
        Do("speed 2");
        Assert.Same(engine._audioClip4, engineSound.clip);
        Do("speed 9.5");
        Assert.Same(engine._audioClip12, engineSound.clip);
        Assert.True(engineSound.isPlaying);
        Do("speed 0.5");
        Assert.False(engineSound.enabled);
        Assert.True(announcement.isPlaying);
        Do("AnnoucementSoundPause");
        Assert.False(announcement.isPlaying);
        Do("touch AISoundPlayPoint AIEngine");
        Assert.True(aiSound.isPlaying);
        Assert.False(GameObject.Find("AISoundPlayPoint").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void SoundsStaySilentWhileSoundIsOff()
    {
        // Level is not used here because it sets SOUND to ON; with SOUND OFF, no engine,
        // announcement, AI or crash sound plays.
        PlayerPrefs.SetInt("SELECTED_LEVEL", 1);
        PlayerPrefs.SetString("SOUND", "OFF");
        Host.Start("_Level1");
        Do("speed 10");
        Do("touch AISoundPlayPoint AIEngine");
        Do("touch CrashPoint");
        Assert.False(Engine.GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("StationAnnoucement").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("AISoundPlayPoint").GetComponent<AudioSource>().isPlaying);
        Assert.False(GameObject.Find("CrashPoint").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AchievementsAreReportedForASignedInPlayerOnly()
    {
        PlayerPrefs.SetInt("COMPLETED_LEVEL", 5);
        PlayerPrefs.SetInt("TOTAL_COIN", 6000);
        PlayerPrefs.SetInt("TRAIN3", 1);
        // Achievements are reported only when Social.localUser is authenticated. The same prefs
        // report nothing at first, then these five IDs, in exactly this order, after signing in
        // and reloading.
        Level(1);
        Assert.Empty(Social.reported);
        Social.localUser.authenticated = true;
        Level(1);
        Assert.Equal(new[] { "ACHIEVEMENT_LEVEL_BY_LEVEL2_ID", "ACHIEVEMENT_TRAIN_DRIVER_2_ID", "ACHIEVEMENT_RAILWAY_DRIVER_ID",
            "ACHIEVEMENT_VEHICLE_COLLECTOR_ID", "ACHIEVEMENT_RAILWAY_RAINMAKER_ID" }, Social.reported);
    }

    [Fact]
    public void DrivingKeepsDistanceAndTime()
    {
        Level(1);
        // One second at speed 20 stores Distance as the string 0.02 and Timetime as 1.
        Do("speed 20");
        Wait(1);
        Assert.Equal("0.02", PlayerPrefs.GetString("Distance"));
        Assert.Equal("1", PlayerPrefs.GetString("Timetime"));
    }

    [Fact]
    public void OnlySpeedingThroughACheckpointCountsAndCostsTheXpBonus()
    {
        var ui = Level(1);
        // Passing the checkpoint at 15 does not count but 16 does, and one counted pass lowers
        // level 1's completion XP from 400 to 200.
        Do("speed 15");
        Do("touch SpeedCheckPoint");
        Assert.Equal(0, MySpeedController._speedCheckPointCount);
        Do("speed 16");
        Do("touch SpeedCheckPoint");
        Assert.Equal(1, MySpeedController._speedCheckPointCount);
        Do("touch CompletePoint");
        Wait(1);
        Assert.Equal("200", ui._levelCmpltXp.text);
    }

    [Fact]
    public void TimeOutCancelsAPendingCompletion()
    {
        var ui = Level(2);
        // The timer is restarted at zero before the complete panel appears, so the time-out wins:
        // no complete panel shows and no coins are banked.
        Do("touch CompletePoint");
        ui._givenPlayTime = 0;
        Do("UIManagerGamePlay.TimerStart");
        Wait(2);
        Assert.False(ui._levelCompletePanel.activeSelf);
        Assert.True(ui._levelFailPanel.activeSelf);
        Assert.Equal(0, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void CompletionAndCrashExcludeEachOther()
    {
        // Whichever of crash and completion comes first blocks the other, so nothing is recorded
        // for the second one.
        Level(1);
        Do("touch CrashPoint");
        Do("touch CompletePoint");
        Assert.False(LevelComplete._levelCompleted);
        Assert.Equal(0, Pref("COMPLETED_LEVEL"));
        Level(1);
        Do("touch CompletePoint");
        Do("touch CrashPoint");
        Assert.False(LevelFailed._levelFail);
        Assert.False(Engine.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void RewardVideosGrantNothingWhenSkippedOrNotReady()
    {
        Level(1);
        // A skipped video pays nothing, and when no ad is ready nothing is played or paid.
        Advertisement.result = ShowResult.Skipped;
        Do("FreeCashGamePage");
        Do("wait 0");
        Advertisement.result = ShowResult.Finished;
        Advertisement.ready = false;
        Assert.DoesNotContain("Ad played", Do("FreeCashGamePage"));
        Do("wait 0");
        Assert.Equal(0, Pref("TOTAL_COIN"));
    }

    [Fact]
    public void DemooLogsWhatTouchesIt()
    {
        PlayerPrefs.SetInt("SELECTED_LEVEL", 1);
        // Each action prints a line naming the object involved: the player engine on load, the
        // trigger or collider that touches it, and the engine being disabled when level 2 loads.
        Assert.Contains("Game Object Name==PlayerEngine", Do("load _Level1"));
        Assert.Contains("Trigger game Object==CompletePoint", Do("touch CompletePoint"));
        Assert.Contains("collider game Object==AIEngine", Do("touch AIEngine"));
        Assert.Contains("disable game Object==PlayerEngine", Do("load _Level2"));
    }
}
