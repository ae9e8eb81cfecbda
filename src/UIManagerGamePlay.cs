/*
 * Drives the in-level interface and its countdown. Start clears the panels and counters, reports
 * achievements already earned, and calls AllTimer, which loads the time budget, cash prize and XP
 * for the saved SELECTED_LEVEL and schedules TimerStart once a second. TimerStart counts the
 * budget down on screen while neither static LevelFailed._levelFail nor
 * LevelComplete._levelCompleted is set, and at zero it raises the timeout failure. A crash goes
 * through LevelFailWhenCrashed, a three-image countdown and then LevelCrashedSecondScreen.
 * Rewarded-video buttons store a code in REWARD_VIDEO before asking ShowRewardedVideoScript to
 * play, while AddMoreTime2ndChance, RespwanWatchVideoWhenCrashed and CashDoubler grant extra time,
 * a respawn or doubled cash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ZenFulcrum.Track;
using UnityEngine.Advertisements;
public class UIManagerGamePlay : MonoBehaviour
{
    public GameObject _loadingScreen;
    public GameObject UnlockAllActive;
    public GameObject UnlockAllHide;

    /// <summary>
    /// Update shows the plain buttons while any of TRAIN2, TRAIN3 or TRAIN4 is not 1, and swaps to
    /// the Dul versions once all three are 1.
    /// </summary>
    public GameObject TimeoutUnlockAlltrainBuy;
    public GameObject TimeoutUnlockAlltrainBuyDul;
    public GameObject CrashedUnlockAlltrainBuy;
    public GameObject CrashedUnlockAlltrainBuyDul;
    public Image fillImage;

    /// <summary>
    /// CashDoublerWatchVideo swaps ClaimActive for ClaimActiveDul, and NextLevel and FailHome swap
    /// them back before leaving the level.
    /// </summary>
    public GameObject ClaimActive;
    public GameObject ClaimActiveDul;

    public Text _GamePlayTime;
    public GameObject _GamePlayPanel, _pausePanel, _levelCompletePanel;
    public GameObject _levelFailPanel, _respawnImage, _timeOutImage;
    public GameObject _crashedImage, _2ndChanceButton, _failRetryButton, _failHomeButton;

    /// <summary>
    /// MyPowerBreak is called when time runs out and three seconds after a crash respawn.
    /// </summary>
    public PowerBreak _powerBreak;
    public Image _timeSprite;
    /// <summary>
    /// CountDownImageChange reads indexes 0, 1 and 2, so the list needs at least three sprites; a
    /// respawn puts index 0 back.
    /// </summary>
    public List<Sprite> _countDownImage;
    public int _countDown;
    public GameObject _nextButton;
    public Text _leveltimer;

    /// <summary>
    /// Seconds left in the level. TimerStart takes one off per tick, the second chance sets it to
    /// 60 and a respawn adds 30.
    /// </summary>
    public float _givenPlayTime;
    public int _givenLevelPrizeCash;
    public GameObject _pauseSoundButton;

    public int _givenLevelXP;
    public int _levelSpeedCheckPoint;

    private Text float_xp_value;
    AsyncOperation ao;
    GameObject _crashObject;
    /// <summary>
    /// Total seconds granted this run: the level budget plus each second chance and respawn. For
    /// example, level 1 gives 180 + 60 + 30 = 270. It is only printed on completion.
    /// </summary>
    public float _userTime;

    public Text _levelCmpltDistanceValue;
    public Text _levelCmpltTimeValue, _levelCmpltXp, _levelCmpltCashValue;
    [Space]
    
    public Text _PlayAreaDistance;
    public Slider _speedSlider;

    /// <summary>
    /// Found by tag in Start and replayed when the no-checkpoint XP bonus is shown.
    /// </summary>
    TweenPosition _GetXpTextTween;

    public TweenScale _pausePanelTween;
    public TweenScale _completePanelTween;
    public TweenScale _failPanelTween;

    public GameObject EarnFreecash;
    

    void Start()
    {
        // AudioListener.pause is static and survives a scene load, so a reload from the pause
        // panel would otherwise start the level muted.
        AudioListener.pause = false;
        _countDown = 0;
        _GamePlayPanel.SetActive(true);
        _pausePanel.SetActive(false);
        _levelCompletePanel.SetActive(false);
        _levelFailPanel.SetActive(false);

        // Cleared before AllTimer, so a SELECTED_LEVEL outside 1 to 10 leaves no budget, no prize
        // and no running timer.
        _givenPlayTime = 0;
        _userTime = 0;
        _givenLevelPrizeCash = 0;
        _givenLevelXP = 0;
        _levelSpeedCheckPoint = 0;
        AllTimer();

        // The sound toggle sits at x 98 for ON and 148 for OFF, matching PauseSoundButton. A value
        // containing neither leaves it where the scene placed it.
        if (PlayerPrefs.GetString("SOUND").Contains("ON"))
        {
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(98f, 0f, 0f);
        }
        else if (PlayerPrefs.GetString("SOUND").Contains("OFF"))
        {
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(148f, 0f, 0f);
        }


        _levelCmpltDistanceValue.text = string.Empty;
        _levelCmpltTimeValue.text = string.Empty;
        _levelCmpltXp.text = string.Empty;
        _levelCmpltCashValue.text = string.Empty;

        // Both lookups need an object tagged float_xp_value that carries a Text and a
        // TweenPosition.
        float_xp_value = GameObject.FindWithTag("float_xp_value").GetComponent<Text>();
        _GetXpTextTween = GameObject.FindWithTag("float_xp_value").GetComponent<TweenPosition>();

        // Each achievement below is reported at 100 percent only for an authenticated local user.
        // The result callback is empty, and every qualifying achievement is sent again on each
        // level start.
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 2)
        {
            
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_LEVEL_BY_LEVEL2_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("MAX_SPEED_ACHIEVEMENT") >= 2)
        {
            
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_MAX_SPEED_500KM_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 5)
        {
            
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_TRAIN_DRIVER_2_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 7)
        {
            
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_DRIVER_SUPREMO_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 8)
        {
            
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_STREETCAR_DRIVER_PRO_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 4)
        {
           
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_RAILWAY_DRIVER_ID", 100, (bool success) =>
                {

                });
            }
        }

        // Owning any one of TRAIN2 to TRAIN4 qualifies here, whereas Update needs all three to
        // swap the buy buttons.
        if (PlayerPrefs.GetInt("TRAIN2") == 1 || PlayerPrefs.GetInt("TRAIN3") == 1 || PlayerPrefs.GetInt("TRAIN4") == 1)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_VEHICLE_COLLECTOR_ID", 100, (bool success) =>
                {

                });
            }
        }
        // With 10000 coins or more, both coin achievements are sent.
        if (PlayerPrefs.GetInt("TOTAL_COIN") >= 5000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_RAILWAY_RAINMAKER_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("TOTAL_COIN") >= 10000)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_RAILWAY_TYCOON_ID", 100, (bool success) =>
                {

                });
            }
        }

        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
        {
            if (Social.localUser.authenticated)
            {
                Social.ReportProgress("ACHIEVEMENT_SPEED_ENTHUSIAST_ID", 100, (bool success) =>
                {

                });
            }
        }





    }

    /// <summary>
    /// Runs every frame and re-reads PlayerPrefs, so a purchase made during the level switches
    /// these buttons on the next frame.
    /// </summary>
    void Update()
    {
       
        // A COMPLETED_LEVEL of 10 or more hides the unlock-all offer.
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
        {
            UnlockAllActive.SetActive(false);
            UnlockAllHide.SetActive(true);
        }
        else
        {
            UnlockAllActive.SetActive(true);
            UnlockAllHide.SetActive(false);
        }


        if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
        {
            TimeoutUnlockAlltrainBuy.SetActive(false);
            TimeoutUnlockAlltrainBuyDul.SetActive(true);
            CrashedUnlockAlltrainBuy.SetActive(false);
            CrashedUnlockAlltrainBuyDul.SetActive(true);
        }
        else
        {
            TimeoutUnlockAlltrainBuy.SetActive(true);
            TimeoutUnlockAlltrainBuyDul.SetActive(false);
            CrashedUnlockAlltrainBuy.SetActive(true);
            CrashedUnlockAlltrainBuyDul.SetActive(false);
        }

        
        // Within this method EarnFreecash is only ever hidden, never shown again.
        if (PlayerPrefs.GetInt("HideRemoveAdsButton") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)
        {
            EarnFreecash.SetActive(false);
        }
    }

    /// <summary>
    /// The tween plays on every call, but the pause itself only happens from time scale 1, so
    /// pressing again while paused changes nothing else.
    /// </summary>
    public void PauseGame()
    {
        
        _pausePanelTween.PlayForward();
        if (Time.timeScale == 1)
        {
            ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
            _pausePanel.SetActive(true);
            _GamePlayPanel.SetActive(false);

            AudioListener.pause = true;
            Time.timeScale = 0;
        }
    }

    public void PauseResumeGame()
    {
        // Only undoes a pause; at normal speed the call does nothing.
        if (Time.timeScale == 0)
        {
            _pausePanelTween.ResetToBeginning();
            ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
            _pausePanel.SetActive(false);
            _GamePlayPanel.SetActive(true);

            Time.timeScale = 1;
            AudioListener.pause = false;
        }
    }

    public void PauseReloadButton()
    {
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Time.timeScale is global and would stay 0 in the reloaded scene without this.
        Time.timeScale = 1;
        StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
        PlayerPrefs.SetInt("RetryNext", 0);
    }

    public void PauseHomeButton()
    {
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        Time.timeScale = 1;
        SceneManager.LoadScene("Main Menu");
    }

    /// <summary>
    /// Only the stored SOUND value and the toggle position change here.
    /// </summary>
    public void PauseSoundButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        if (PlayerPrefs.GetString("SOUND").Contains("ON"))
        {
            PlayerPrefs.SetString("SOUND", "OFF");
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(148f, 0f, 0f);
        }
        else if (PlayerPrefs.GetString("SOUND").Contains("OFF"))
        {
            PlayerPrefs.SetString("SOUND", "ON");
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(98f, 0f, 0f);
        }
    }

    /// <summary>
    /// Stops this component's timer, shows the result panel and banks the rewards. For example, on
    /// level 1 with MySpeedController._speedCheckPointCount at 0, XP becomes 200 + 200 = 400,
    /// TOTAL_XP rises by 400 and TOTAL_COIN by 500.
    /// </summary>
    public void LevelCompletedPanelON()
    {
        CancelInvoke("TimerStart");
        _levelCompletePanel.SetActive(true);
        _GamePlayPanel.SetActive(false);
        _levelFailPanel.SetActive(false);
        _2ndChanceButton.SetActive(false);

        // _Level10 has no next level, so its next button is hidden.
        if (SceneManager.GetActiveScene().name == "_Level10")
        {
            _nextButton.SetActive(false);
        }

        if (MySpeedController._speedCheckPointCount == 0)
        {
            print("Add 200 xp");
            float_xp_value.text = "+200\nxp";
            _givenLevelXP = _givenLevelXP + 200;
            _GetXpTextTween.ResetToBeginning();
            _GetXpTextTween.PlayForward();
        }

        _levelCmpltDistanceValue.text = PlayerPrefs.GetString("TempDistance") + " Km";
        _levelCmpltTimeValue.text = PlayerPrefs.GetString("TempTime") + " sec";
        _levelCmpltXp.text = _givenLevelXP.ToString();
        _levelCmpltCashValue.text = _givenLevelPrizeCash.ToString();

        // The prize is banked once here; CashDoubler banks the same amount a second time.
        PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt("TOTAL_COIN") + _givenLevelPrizeCash);
        print("user time=="+_userTime);
        print("_givenPlayTime ==" + _givenPlayTime);
        print("pop up occure complete");

        PlayerPrefs.SetInt("TOTAL_XP", PlayerPrefs.GetInt("TOTAL_XP") + _givenLevelXP);
    }

    public void CashDoublerWatchVideo()
    {
        // Code 5 marks the cash-doubler video. The respawn, second-chance and free-cash buttons
        // use 3, 4 and 1.
        PlayerPrefs.SetInt("REWARD_VIDEO", 5);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
        ClaimActive.SetActive(false);
        ClaimActiveDul.SetActive(true);
    }

    /// <summary>
    /// Adds the prize again on top of what LevelCompletedPanelON banked. On level 3, 1500 + 1500 is
    /// banked and the label shows 3000.
    /// </summary>
    public void CashDoubler()
    {
        PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt("TOTAL_COIN") + _givenLevelPrizeCash);
        _levelCmpltCashValue.text = (_givenLevelPrizeCash + _givenLevelPrizeCash).ToString();
    }

    /// <summary>
    /// First crash screen: only the respawn image shows, with no home, retry or second-chance
    /// button.
    /// </summary>
    public void LevelFailWhenCrashed()
    {
        _failPanelTween.ResetToBeginning();
        _failPanelTween.PlayForward();
        _levelFailPanel.SetActive(true);
        _GamePlayPanel.SetActive(false);

        _respawnImage.SetActive(true);
        _timeOutImage.SetActive(false);
        _crashedImage.SetActive(false);

        _failHomeButton.SetActive(false);
        _failRetryButton.SetActive(false);

        _2ndChanceButton.SetActive(false);

        _levelCompletePanel.SetActive(false);

        // The countdown fires at once and then every 1.33 s. Images 0, 1 and 2 appear at 0, 1.33
        // and 2.66 s, and the fourth tick, near 4 s, opens LevelCrashedSecondScreen.
        InvokeRepeating("CountDownImageChange", 0f, 1.33f);
        CancelInvoke("TimerStart");
    }

    /// <summary>
    /// Final crash screen with home and retry. The second-chance button stays hidden, as
    /// LevelFailWhenCrashed left it.
    /// </summary>
    public void LevelCrashedSecondScreen()
    {
        CancelInvoke("CountDownImageChange");
        _levelFailPanel.SetActive(true);
        _respawnImage.SetActive(false);
        _crashedImage.SetActive(true);

        _failHomeButton.SetActive(true);
        _failRetryButton.SetActive(true);

        _levelCompletePanel.SetActive(false);
        _GamePlayPanel.SetActive(false);
        _timeOutImage.SetActive(false);

        CancelInvoke("TimerStart");
    }

    public void InvokeAfter3SecCrashed()
    {
        LevelCrashedSecondScreen();
    }

    /// <summary>
    /// Stops the game timer, as the crash path does: level 1's own timer can call this while the
    /// game timer still runs.
    /// </summary>
    public void LevelFailWhenTimeOut()
    {
        CancelInvoke("TimerStart");

        _failPanelTween.ResetToBeginning();
        _failPanelTween.PlayForward();

        _respawnImage.SetActive(false);
        _levelFailPanel.SetActive(true);
        _GamePlayPanel.SetActive(false);
        _timeOutImage.SetActive(true);
        // Only the timeout path offers the extra-time button.
        _2ndChanceButton.SetActive(true);

        _failHomeButton.SetActive(true);
        _failRetryButton.SetActive(true);

        _levelCompletePanel.SetActive(false);
        _crashedImage.SetActive(false);
    }

    public void AddMoreTime2ndChanceWatchVideo()
    {
        PlayerPrefs.SetInt("REWARD_VIDEO", 4);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }

    /// <summary>
    /// The fail flag must be cleared first, or TimerStart's counting branch never runs. The budget
    /// is set to 60 s rather than added to, and the immediate first tick shows "00 : 59".
    /// </summary>
    public void AddMoreTime2ndChance()
    {
        LevelFailed._levelFail = false;

        _levelFailPanel.SetActive(false);
        _timeOutImage.SetActive(false);
        _GamePlayPanel.SetActive(true);
        _givenPlayTime = 1*60;
        _userTime = _userTime + _givenPlayTime;

        InvokeRepeating("TimerStart", 0f, 1f);
    }

    public void RespwanWatchVideoWhenCrashedShowReward()
    {
        PlayerPrefs.SetInt("REWARD_VIDEO", 3);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }

    /// <summary>
    /// Applies a respawn. It turns physics back on for the object tagged player_engine, sets the
    /// object named Train Reverser backward and adds 30 s. It also resets the crash countdown so a
    /// later crash starts again from image 0.
    /// </summary>
    public void RespwanWatchVideoWhenCrashed()
    {
        _failPanelTween.ResetToBeginning();
        _failPanelTween.PlayForward();
        CancelInvoke("CountDownImageChange");
        GameObject.FindWithTag("player_engine").GetComponent<Rigidbody>().isKinematic = false;

        GameObject.Find("Train Reverser").GetComponent<TrainReverse>().DirectionBackward();

        _givenPlayTime = _givenPlayTime + (30);
        _userTime = _userTime + (30);

        _countDown = 0;
        _timeSprite.sprite = _countDownImage[0];
        _levelFailPanel.SetActive(false);
        _GamePlayPanel.SetActive(true);

        // Three seconds later, InvokeStopRespwanreverse calls _powerBreak.MyPowerBreak.
        Invoke("InvokeStopRespwanreverse", 3f);
        InvokeRepeating("TimerStart", 0f, 1f);
       

        // _crashObject is set by GetCrashObject. If nothing crashed through that path, the trains are
        // not repositioned.
        if (_crashObject != null)
        {
            _crashObject.GetComponent<LevelFailed>().RespawnBackAIandPlayerTrain();
            _crashObject.GetComponent<LevelFailed>().OwnTrainGoBakFast();
        }

        // Both static flags are cleared so TimerStart's counting branch runs again.
        LevelFailed._levelFail = false;
        LevelComplete._levelCompleted = false;

    }

    public void InvokeStopRespwanreverse()
    {
        _powerBreak.MyPowerBreak();
    }

    public void FailRetry()
    {
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
    }

    public void FailHome()
    {
        ClaimActive.SetActive(true);
        ClaimActiveDul.SetActive(false);
        // The interstitial is skipped when OfferPromp or UnlockEveryThing is 1.
        if (PlayerPrefs.GetInt("OfferPromp") != 1 && PlayerPrefs.GetInt("UnlockEveryThing") != 1)
        {
            ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        }

        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        SceneManager.LoadScene("Main Menu");
    }

    public void FreeCashGamePage()
    {
        PlayerPrefs.SetInt("REWARD_VIDEO", 1);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }

    /// <summary>
    /// Each tick shows the image at _countDown and advances it. On the tick after it reaches 3, it
    /// stops itself and shows the final crash screen.
    /// </summary>
    public void CountDownImageChange()
    {
        if (_countDown < 3)
        {
            _timeSprite.sprite = _countDownImage[_countDown];
            _countDown++;
        }
        else if (_countDown >= 3)
        {
            CancelInvoke("CountDownImageChange");
            LevelCrashedSecondScreen();
        }
    }

    /// <summary>
    /// Per-level table of seconds, cash and XP. Cash is 500 times and XP 200 times the level
    /// number. Budgets run 180, 120, 240, 180, 480, 300, 270, 360, 300 and 300 s, and only level 1
    /// sets a speed checkpoint count.
    /// </summary>
    public void AllTimer()
    {
        int _currentLEVEL = PlayerPrefs.GetInt("SELECTED_LEVEL");

        if (_currentLEVEL == 1)
        {
            _givenPlayTime = (3 * 60);
            _givenLevelPrizeCash = 500;
            _givenLevelXP = 200;
            _levelSpeedCheckPoint = 3;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
            
        }
        else if (_currentLEVEL == 2)
        {
            _givenPlayTime = (2 * 60);
            _givenLevelPrizeCash = 1000;
            _givenLevelXP = 400;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 3)
        {
            _givenPlayTime = (4 * 60);
            _givenLevelPrizeCash = 1500;
            _givenLevelXP = 600;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 4)
        {
            _givenPlayTime = (3 * 60);
            _givenLevelPrizeCash = 2000;
            _givenLevelXP = 800;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 5)
        {
            _givenPlayTime = (8 * 60);
            _givenLevelPrizeCash = 2500;
            _givenLevelXP = 1000;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 6)
        {
            _givenPlayTime = (5 * 60);
            _givenLevelPrizeCash = 3000;
            _givenLevelXP = 1200;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 7)
        {
            // 270 s, so the first tick shows "04 : 29".
            _givenPlayTime = (4 * 60 + 30);
            _givenLevelPrizeCash = 3500;
            _givenLevelXP = 1400;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 8)
        {
            _givenPlayTime = (6 * 60);
            _givenLevelPrizeCash = 4000;
            _givenLevelXP = 1600;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 9)
        {
            _givenPlayTime = (5 * 60);
            _givenLevelPrizeCash = 4500;
            _givenLevelXP = 1800;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }
        else if (_currentLEVEL == 10)
        {
            _givenPlayTime = (5 * 60);
            _givenLevelPrizeCash = 5000;
            _givenLevelXP = 2000;
            _userTime = _givenPlayTime;
            InvokeRepeating("TimerStart", 0f, 1f);
        }


    }

    /// <summary>
    /// With time left and neither flag set, each tick subtracts one second and then formats it: 180
    /// becomes 179, shown as "02 : 59". While a flag is set and time remains, neither branch runs,
    /// so the repeating call keeps firing without effect.
    /// </summary>
    public void TimerStart()
    {
        if (_givenPlayTime >= 1 && !LevelFailed._levelFail && !LevelComplete._levelCompleted)
        {
            float timeLeft = _givenPlayTime -= 1;
            float minutes = Mathf.Floor(timeLeft / 60);
            float seconds = timeLeft % 60;

            _leveltimer.text = minutes.ToString("00") + " : " + seconds.ToString("00");

        }
        else if (_givenPlayTime < 1)
        {
            // At zero the level fails whatever the flags say. This sets the fail flag, calls
            // MyPowerBreak, stops this timer and the complete point's pending invoke, then shows
            // the timeout panel.
            LevelFailed._levelFail = true;
            _powerBreak.MyPowerBreak();

            CancelInvoke("TimerStart");
            // Needs an object tagged complete_point with a LevelComplete component.
            GameObject.FindWithTag("complete_point").GetComponent<LevelComplete>().CompleteInvokeCancel();
            LevelFailWhenTimeOut();
        }
    }

    public void StopTimerAfterComplete()
    {
        // CancelInvoke affects only this component, so AllLevelTimer has to be stopped through its
        // own StopTimerAfterComplete.
        CancelInvoke("TimerStart");
    }

    public void NextLevel()
    {
        ClaimActive.SetActive(true);
        ClaimActiveDul.SetActive(false);
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // The build order puts _LevelN at build index N-1, so index + 2 is the next level number.
        PlayerPrefs.SetInt("SELECTED_LEVEL", SceneManager.GetActiveScene().buildIndex + 2);
        // For example, on _Level3 at build index 2, SELECTED_LEVEL becomes 4 and "_Level4" is
        // loaded.
        StartCoroutine(LoadAsynchronously("_Level" + PlayerPrefs.GetInt("SELECTED_LEVEL")));
    }

    /// <summary>
    /// Shows the loading screen and copies load progress into fillImage each frame until the scene
    /// is done.
    /// </summary>
    IEnumerator LoadAsynchronously(string levelName)
    {
        ao = SceneManager.LoadSceneAsync(levelName);
        _loadingScreen.SetActive(true);
        while (!ao.isDone)
        {
            fillImage.fillAmount = ao.progress;
            yield return null;
        }
    }

    public void GetCrashObject(GameObject obj)
    {
        // Kept for RespwanWatchVideoWhenCrashed and never cleared here, so a later respawn uses
        // the last object passed in.
        _crashObject = obj;
    }
}
