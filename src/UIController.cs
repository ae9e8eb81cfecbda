/*
 * Drives a main-menu scene. It switches between the menu, level, store, garage, info and exit
 * panels, keeps what is shown in step with flags stored in PlayerPrefs, and animates a level grid
 * and a garage camera. Button handlers only set targets (_moveValueLevelGrid, _TargetPosGarage)
 * and panel states. Update then polls PlayerPrefs every frame, hides purchase and unlock prompts
 * that no longer apply, and eases the grid and camera toward those targets. The garage is a
 * four-slot carousel keyed by _moveValueGarageCamera in steps of 30, and SelectedTrainShow reuses
 * GarageLeftMoveButton to jump to the saved train.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Random = UnityEngine.Random;

public class UIController : MonoBehaviour
{
    public GameObject WatchRemoveButton;
    #region Variable
    #region rewares
    public static bool _unityReward_200;
    public static bool _unityReward_500;

    #endregion

    #region Panels

    public GameObject _MainMenuPanel;
    public GameObject _infoPanel;
    public GameObject _StorePanel;
    public GameObject _exitPanel;
    public GameObject _GaragePanel;
    public GameObject _levelPanel;
    public GameObject _allTrain;
    public GameObject UnlockAllHideButton;
    public GameObject UnlockAlltrainicon;


    /// <summary>
    /// Detail panels for the four garage slots. Start shows only the first, and the garage move
    /// handlers switch between them by slot.
    /// </summary>
    public GameObject _train1Details;
    public GameObject _train2Details;
    public GameObject _train3Details;
    public GameObject _train4Details;

    #endregion

    #region Buttons
    public GameObject _garageLeftMoveButton;
    public GameObject _garageRightMoveButton;
    public Text _totalCoins;
    public GameObject _levelLeftMoveButton;
    public GameObject _levelRightMoveButton;

    #endregion

    #region Image
    public Image _soundImage;
    public Sprite _soundOFF;
    public Sprite _soundON;
    private string _soundValue;
    #endregion

    #region Level
    public GameObject _levelGrid;
    /// <summary>
    /// Target x of the level grid's local position, in pages of 1000 units: 0 is the first page and
    /// -9000 the last, giving ten pages. Update eases _LevelGridvec toward it. The arrow handlers
    /// change it only in steps of 1000, which keeps the exact float comparisons against 0 and -9000
    /// valid.
    /// </summary>
    public float _moveValueLevelGrid;
    /// <summary>
    /// Garage slot index times 30: 0, 30, 60 and 90 select trains 1 to 4. It does not move the
    /// camera itself; the garage switch cases map it to _TargetPosGarage.
    /// </summary>
    public float _moveValueGarageCamera;
    /// <summary>
    /// Current, eased positions that Update writes back to the grid and the main camera every
    /// frame. Start seeds them from the objects' own positions so the first frame does not jump.
    /// </summary>
    public Vector3 _LevelGridvec;
    public Vector3 _Cameravec;

    #endregion

    #region TweenScale

    public TweenScale _soundTween;
    public TweenScale _moreTween;
    public TweenScale _storeTween;
    public TweenScale _garageTween;
    public TweenScale _infoPanelTween;
    public TweenScale _playTween;

    #endregion

    #region TweenRotation
    public TweenRotation _levelLeftmoveButtonTween;
    public TweenRotation _levelRightmoveButtonTween;

    #endregion

    #region TweenPosition

    /// <summary>
    /// Each entry is reset and replayed as a group by the loops near the end of the class.
    /// </summary>
    public List<TweenPosition> _storeButtonTweenList;

    #endregion

    #region Rotation

    public List<TweenRotation> _garageDetailsTweenList;

    #endregion
    public GameObject _watchFiveVideoButton;
    public List<GameObject> _lockImage;

    /// <summary>
    /// Used directly as the per-frame Lerp factor, so 0 freezes the grid and 1 snaps it to its
    /// target at once.
    /// </summary>
    [SerializeField, Range(0, 1)]
    public float _levelGridMoveSpeed;
    [SerializeField, Range(0, 1)]
    public float _GarageCameraMoveSpeed;

    /// <summary>
    /// Where the main camera is easing toward. The garage switch cases set it and Update reads it.
    /// </summary>
    private Vector3 _TargetPosGarage;
    private AudioSource _audio;
    public Text profileName;
    string _userName;
    public Sprite _myImage;
    Image profilePic;
    public Image garageProfileImage;
    public Text garageProfileName;
    public TrainShop _trainShopScript;
    /// <summary>
    /// Last background choice made by MenuExitButton, in the range 1 to 5.
    /// </summary>
    public int rang;
    public GameObject BgImg1;
    public GameObject BgImg2;
    public GameObject BgImg3;
    public GameObject BgImg4;
    public GameObject BgImg5;
    public Text VersionText;

    #endregion

    #region AllObjectname
    public GameObject BlackBg;
    public GameObject CrossButtonTap;
    public GameObject UnlockEverthingPromp;
    public GameObject UnlockAllVehiclesPromp;
    public GameObject UnlockAllLevelsPromp;
    public GameObject LevelTapRewardPromp;
    public GameObject HideRemoveadsButton;
    public GameObject HideEverythingStore;
    public GameObject SpecialOfferPromp;
    public GameObject SOEffectpromp;

    #endregion
    /// <summary>
    /// Start is called before the first frame update
    /// </summary>
    void Start()
    {
        // AudioListener.pause is global; clearing it here makes sound audible again even if it was
        // paused before this scene loaded.
        AudioListener.pause = false;
        _MainMenuPanel.SetActive(true);
        _infoPanel.SetActive(false);
        _StorePanel.SetActive(false);
        _exitPanel.SetActive(false);
        _GaragePanel.SetActive(false);
        _levelPanel.SetActive(false);
        _allTrain.SetActive(true);

        _train1Details.SetActive(true);
        _train2Details.SetActive(false);
        _train3Details.SetActive(false);
        _train4Details.SetActive(false);

        // Once the second train is owned, the five-video unlock button is hidden. Its label is
        // still refreshed below.
        if (PlayerPrefs.GetInt("TRAIN2") == 1)
        {
            _watchFiveVideoButton.SetActive(false);
        }
        FiveVideoButtonTextChange();
        // A missing SOUND key counts as ON and is written out, so later toggles in MenuSoundButton
        // find ON or OFF. Any other stored string matches neither branch and leaves the sprite and
        // music untouched.
        if (PlayerPrefs.GetString("SOUND") == "ON" || !PlayerPrefs.HasKey("SOUND"))
        {

            PlayerPrefs.SetString("SOUND", "ON");
            _soundImage.sprite = _soundON;
            GetComponent<AudioSource>().Play();
        }
        else if (PlayerPrefs.GetString("SOUND") == "OFF")
        {
            PlayerPrefs.SetString("SOUND", "OFF");
            _soundImage.sprite = _soundOFF;
            GetComponent<AudioSource>().Pause();
        }
        // Both targets start at the first page and the first slot; SelectedTrainShow below may
        // move the garage target.
        _moveValueLevelGrid = 0;
        _moveValueGarageCamera = 0;
        _LevelGridvec = _levelGrid.transform.localPosition;
        _Cameravec = Camera.main.transform.localPosition;
        // Starting the target at the current position keeps Update from moving the camera until a
        // garage slot is chosen.
        _TargetPosGarage = Camera.main.transform.localPosition;

        // Hides one lock image per completed level past the first. With COMPLETED_LEVEL 4 the loop
        // runs for i = 2, 3 and 4 and hides indices 0, 1 and 2. With 0 or 1, which includes the
        // default when the key is missing, nothing is hidden.
        for (int i = 2; i <= PlayerPrefs.GetInt("COMPLETED_LEVEL"); i++)
        {
            _lockImage[i - 2].SetActive(false);
        }


        // The target was just set to 0, so the first branch runs: right arrow on, left arrow off.
        // Update recomputes both arrows every frame anyway.
        if (_moveValueLevelGrid <= 0)
        {
            _levelRightMoveButton.SetActive(true);
            _levelLeftMoveButton.SetActive(false);

        }
        else if (_moveValueLevelGrid > -9000f)
        {
            _levelLeftMoveButton.SetActive(true);
            _levelRightMoveButton.SetActive(false);
        }

        // Positions the garage on the saved train before the first frame. Because this goes
        // through GarageLeftMoveButton, it also plays the button sound and restarts the garage
        // tweens.
        SelectedTrainShow();
        // Looked up by tag, replacing any inspector value. FindWithTag returns null if no object
        // has the tag, and the GetComponent call would then throw.
        profileName = GameObject.FindWithTag("profile_name").GetComponent<Text>();
        profilePic = GameObject.FindWithTag("profile_pic").GetComponent<Image>();
        if (PlayerPrefs.GetInt("UnlockEveryThing") != 1 && PlayerPrefs.GetInt("Temp") == 0)
        {
        }
    }

    /// <summary>
    /// Closes the backdrop, its close button and the four unlock or reward prompts together. The
    /// special offer prompts are left as they are.
    /// </summary>
    public void CrossButton()
    {
        BlackBg.SetActive(false);
        CrossButtonTap.SetActive(false);
        UnlockEverthingPromp.SetActive(false);
        UnlockAllVehiclesPromp.SetActive(false);
        UnlockAllLevelsPromp.SetActive(false);
        LevelTapRewardPromp.SetActive(false);
    }

    /// <summary>
    /// Marks trains 2 to 4 as owned. Update notices on the next frame and hides the
    /// unlock-all-vehicles icon and prompt.
    /// </summary>
    public void TestOpenAlltrain()
    {
        PlayerPrefs.SetInt("TRAIN2", 1);
        PlayerPrefs.SetInt("TRAIN3", 1);
        PlayerPrefs.SetInt("TRAIN4", 1);
    }

    /// <summary>
    /// Same lock-image loop as Start, except that any exception, such as an index past the end of
    /// _lockImage, ends the loop and is swallowed. Images hidden before that point stay hidden.
    /// </summary>
    public void OnlockLevelAll()
    {
        try
        {
            for (int i = 2; i <= PlayerPrefs.GetInt("COMPLETED_LEVEL"); i++)
            {
                _lockImage[i - 2].SetActive(false);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()

    {
        // Update re-reads PlayerPrefs every frame, so a purchase or reward stored by other code
        // takes effect here on the next frame without any callback.
        if (PlayerPrefs.GetInt("HideRemoveAdsButton") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)
        {
            HideRemoveadsButton.SetActive(false);
        }
        if (PlayerPrefs.GetInt("UnlockEveryThing") == 1)
        {
            HideEverythingStore.SetActive(false);
            SpecialOfferPromp.SetActive(false);
            SOEffectpromp.SetActive(false);
            BlackBg.SetActive(false);
            CrossButtonTap.SetActive(false);
            UnlockEverthingPromp.SetActive(false);
            UnlockAllVehiclesPromp.SetActive(false);
            UnlockAllLevelsPromp.SetActive(false);
            LevelTapRewardPromp.SetActive(false);
        }
        // Temp acts as a one-shot signal. It closes the backdrop once and is reset to 0, so this
        // block does not run again until something sets it back to 1.
        if (PlayerPrefs.GetInt("Temp") == 1)
        {
            BlackBg.SetActive(false);
            CrossButtonTap.SetActive(false);
            PlayerPrefs.SetInt("Temp", 0);
        }
        VersionText.text = Application.version;
        if (PlayerPrefs.GetInt("watchremove") >= 1)
        {
            WatchRemoveButton.SetActive(false);
        }
        // Ten completed levels counts as everything unlocked for the level prompts, which matches
        // the ten pages between 0 and -9000 on the level grid.
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
        {
            UnlockAllHideButton.SetActive(false);
            UnlockAllLevelsPromp.SetActive(false);
        }
        if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
        {
            UnlockAlltrainicon.SetActive(false);
            UnlockAllVehiclesPromp.SetActive(false);
        }
        _totalCoins.text = "" + PlayerPrefs.GetInt("TOTAL_COIN");
        // Exponential easing: each frame covers the fraction _levelGridMoveSpeed of the remaining
        // gap. With speed 0.1, x at 0 and target -1000, x goes to -100, then -190, then -271,
        // approaching -1000 without ever landing exactly on it. The step is per frame rather than
        // per second, so the glide time follows the frame rate.
        _LevelGridvec.x = Mathf.Lerp(_LevelGridvec.x, _moveValueLevelGrid, _levelGridMoveSpeed);
        _levelGrid.transform.localPosition = _LevelGridvec;

        // Each axis eases independently toward the garage target using the same factor.
        _Cameravec.x = Mathf.Lerp(_Cameravec.x, _TargetPosGarage.x, _GarageCameraMoveSpeed);
        _Cameravec.y = Mathf.Lerp(_Cameravec.y, _TargetPosGarage.y, _GarageCameraMoveSpeed);
        _Cameravec.z = Mathf.Lerp(_Cameravec.z, _TargetPosGarage.z, _GarageCameraMoveSpeed);
        Camera.main.transform.localPosition = _Cameravec;

        // These checks run after every handler and settle the arrows' final state each frame,
        // overriding the SetActive calls made in the move handlers.
        if (_moveValueLevelGrid != 0)
        {
            _levelLeftMoveButton.SetActive(true);
        }
        else
        {
            _levelLeftMoveButton.SetActive(false);
        }
        if (_moveValueLevelGrid != -9000f)
        {
            _levelRightMoveButton.SetActive(true);
        }
        else
        {
            _levelRightMoveButton.SetActive(false);
        }

        // The garage left arrow is hidden only on the first slot (0), and the right arrow only on
        // the last (90).
        if (_moveValueGarageCamera != 0)
        {
            _garageLeftMoveButton.SetActive(true);
        }
        else
        {
            _garageLeftMoveButton.SetActive(false);
        }
        if (_moveValueGarageCamera != 90)
        {
            _garageRightMoveButton.SetActive(true);
        }
        else
        {
            _garageRightMoveButton.SetActive(false);
        }
        if (_MainMenuPanel.activeInHierarchy && Input.GetKey(KeyCode.Escape))
        {
        }
    }

    public void MenuPlayButton()
    {
        // Players with ten or more completed levels no longer see the unlock-all-levels prompt or
        // its backdrop.
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
        {
            BlackBg.SetActive(false);
            CrossButtonTap.SetActive(false);
            UnlockAllLevelsPromp.SetActive(false);
        }
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

        // Opens the grid on the page of the newest level: COMPLETED_LEVEL 3 gives (3 - 1) * -1000
        // = -2000, which is the third page. Above 10, the previous target is kept.
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") <= 10)
            _moveValueLevelGrid = (PlayerPrefs.GetInt("COMPLETED_LEVEL") - 1) * -1000;
        // The garage is repositioned on the saved train, even though the garage panel is hidden
        // below.
        SelectedTrainShow();
        _MainMenuPanel.SetActive(false);
        _levelPanel.SetActive(true);
        _allTrain.SetActive(false);
        _GaragePanel.SetActive(false);
        // Resetting the menu tweens on the way out means MenuTweenPlayForward replays them from
        // the start when the player returns.
        MenuTweenReset();
    }
    public void MenuStoreButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _MainMenuPanel.SetActive(false);
        _StorePanel.SetActive(true);
        MenuTweenReset();
        _allTrain.SetActive(false);
        // Store buttons animate in on every open; StoreBackButton resets them for the next time.
        StoreTweenPlayForward();
    }
    public void LogOutMenu()
    {

    }
    public void MenuAchievementButton()
    {

    }
    public void MenuMoreAppsButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleDeveloper");
    }
    public void MenuInfoButton()
    {
        _infoPanel.SetActive(true);
        InfoPanelTweenPlayFwd();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
    }
    public void MenuExitButton()
    {
        // The interstitial is skipped once either OfferPromp or UnlockEveryThing is stored as 1.
        if (PlayerPrefs.GetInt("OfferPromp") != 1 && PlayerPrefs.GetInt("UnlockEveryThing") != 1)
        {
            ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        }
        // The int overload of Random.Range excludes its upper bound, so rang is 1 to 5 and exactly
        // one of the five backgrounds is shown below.
        rang = Random.Range(1, 6);
        if(rang == 1)
        {
            BgImg1.SetActive(true);
            BgImg2.SetActive(false);
            BgImg3.SetActive(false);
            BgImg4.SetActive(false);
            BgImg5.SetActive(false);
        }
        if (rang == 2)
        {
            BgImg2.SetActive(true);
            BgImg1.SetActive(false);
            BgImg3.SetActive(false);
            BgImg4.SetActive(false);
            BgImg5.SetActive(false);
        }
        if (rang == 3)
        {
            BgImg3.SetActive(true);
            BgImg1.SetActive(false);
            BgImg2.SetActive(false);
            BgImg4.SetActive(false);
            BgImg5.SetActive(false);
        }
        if (rang == 4)
        {
            BgImg4.SetActive(true);
            BgImg3.SetActive(false);
            BgImg2.SetActive(false);
            BgImg1.SetActive(false);
            BgImg5.SetActive(false);
        }
        if(rang == 5)
        {
            BgImg5.SetActive(true);
            BgImg3.SetActive(false);
            BgImg1.SetActive(false);
            BgImg2.SetActive(false);
            BgImg4.SetActive(false);
        }
       
        if (PlayerPrefs.GetInt("OfferPromp")!=1)
        {
        }
        _MainMenuPanel.SetActive(false);
        _exitPanel.SetActive(true);
        MenuTweenReset();
        _allTrain.SetActive(false);
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
    }
    public void MenuSoundButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Toggles between the two stored strings. The pref is written first, and the music on this
        // object's AudioSource follows it.
        if (PlayerPrefs.GetString("SOUND") == "ON")
        {
            PlayerPrefs.SetString("SOUND", "OFF");
            _soundImage.sprite = _soundOFF;
            GetComponent<AudioSource>().Pause();
        }
        else if (PlayerPrefs.GetString("SOUND") == "OFF")
        {
            PlayerPrefs.SetString("SOUND", "ON");
            _soundImage.sprite = _soundON;
            GetComponent<AudioSource>().Play();
        }
    }
    public void MenuGarageButton()
    {
        // When all three extra trains are owned, the unlock-all-vehicles prompt and its backdrop
        // are closed before the garage opens.
        if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
        {
            BlackBg.SetActive(false);
            CrossButtonTap.SetActive(false);
            UnlockAllVehiclesPromp.SetActive(false);
        }
        // Unlike MenuExitButton, this requests the interstitial without checking the purchase
        // flags.
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _MainMenuPanel.SetActive(false);
        _GaragePanel.SetActive(true);
        _allTrain.SetActive(true);
        // Moves the carousel to the saved train before the panel's tweens play.
        SelectedTrainShow();
        GarageTweenPlayForward();
        MenuTweenReset();
    }

    public void MenuFreeCashButton()
    {
        // Each rewarded-video entry point stores its own REWARD_VIDEO value before showing the ad:
        // 1 here and in GarageFreeCashButton, 2 in StoreRewardedVideo, and 6 in
        // FiveVideoWatchButton.
        PlayerPrefs.SetInt("REWARD_VIDEO", 1);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }
    #region LevelPanelFunction
    public void LevelBackButton()
    {
        ShowInterstitialScript.instance.ShowInterstitialButtonClicked();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Leaving the level panel opens the garage rather than the main menu, yet the menu tweens
        // are still replayed.
        _GaragePanel.SetActive(true);
        _levelPanel.SetActive(false);
        _allTrain.SetActive(true);
        MenuTweenPlayForward();
    }
    public void LevelPlayButton()
    {

    }
    public void LevelRightMoveButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Steps one page right and stops at -9000, the tenth page. A press on the last page leaves
        // the target unchanged but still plays the arrow tween.
        if (_moveValueLevelGrid > -9000f)
        {
            _moveValueLevelGrid -= 1000f;
        }
        if (_moveValueLevelGrid == -9000f)
        {
            _levelRightMoveButton.SetActive(false);
        }
        if (_moveValueLevelGrid == -1000)
        {
            _levelLeftMoveButton.SetActive(true);
        }
        LevelRightMoveTweenfwd();
    }
    public void LevelLeftMoveButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Steps one page back toward 0; at 0 the target is unchanged. Unlike the right arrow, this
        // plays no tween.
        if (_moveValueLevelGrid < 0)
        {
            _moveValueLevelGrid += 1000f;
        }
        if (_moveValueLevelGrid == 0)
        {
            _levelLeftMoveButton.SetActive(false);
        }
        if (_moveValueLevelGrid == -8000f)
        {
            _levelRightMoveButton.SetActive(true);
        }
    }
    #endregion

    #region StorePanelFunction
    public void StoreBackButton()
    {
        // Reset first, so the store buttons start from their initial pose the next time
        // StoreTweenPlayForward runs.
        StoreTweenReset();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _StorePanel.SetActive(false);
        _MainMenuPanel.SetActive(true);
        _allTrain.SetActive(true);
        MenuTweenPlayForward();
    }
    public void StoreRewardedVideo()
    {
        PlayerPrefs.SetInt("REWARD_VIDEO", 2);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }
    public void Purchase_4()
    {

    }
    #endregion

    #region GaragePanelFunction

    public void GarageBackButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _GaragePanel.SetActive(false);
        _MainMenuPanel.SetActive(true);
        _allTrain.SetActive(true);
        MenuTweenPlayForward();
    }
    public void GarageRightMoveButton()
    {
        // Resetting and then playing forward restarts the detail tweens from the beginning on
        // every step, even mid-animation.
        GarageTweenReset();
        GarageTweenPlayForward();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Held at the last slot: a press at 90 keeps the value at 90 and re-applies case 90.
        if (_moveValueGarageCamera != 90)
        {
            _moveValueGarageCamera += 30f;
        }
        // Each case hides only its neighbours, as this view moves one step at a time. Jumps go
        // through GarageLeftMoveButton, whose cases hide every other details panel.
        switch ((int)_moveValueGarageCamera)
        {
            case 0:
                _train1Details.SetActive(true);
                _train4Details.SetActive(false);
                _train2Details.SetActive(false);
                _TargetPosGarage = new Vector3(-11.64f, 5.70f, 1.80f);
                // Train 1 is always handed to TrainShop, but trains 2 to 4 are handed over only
                // when their TRAINn flag is 1. A locked train therefore gets only its details
                // panel and camera target.
                _trainShopScript.Train1();
                break;
            case 30:
                _train2Details.SetActive(true);
                _train1Details.SetActive(false);
                _train3Details.SetActive(false);
                _TargetPosGarage = new Vector3(1.8f, 5.70f, -7.04f);
                if (PlayerPrefs.GetInt("TRAIN2") == 1)
                {
                    _trainShopScript.Train2();
                }
                break;
            case 60:
                _train3Details.SetActive(true);
                _train2Details.SetActive(false);
                _train4Details.SetActive(false);
                _TargetPosGarage = new Vector3(15.63f, 5.70f, 1.8f);
                if (PlayerPrefs.GetInt("TRAIN3") == 1)
                {
                    _trainShopScript.Train3();
                }
                break;
            case 90:
                _train4Details.SetActive(true);
                _train3Details.SetActive(false);
                _TargetPosGarage = new Vector3(28.89f, 5.70f, -7.04f);
                if (PlayerPrefs.GetInt("TRAIN4") == 1)
                {
                    _trainShopScript.Train4();
                }
                break;
            default:
                break;
        }
    }

    public void GarageLeftMoveButton()
    {
        GarageTweenReset();
        GarageTweenPlayForward();
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        // Held at the first slot. SelectedTrainShow relies on this decrement, setting the value 30
        // above the wanted slot beforehand.
        if (_moveValueGarageCamera != 0)
        {
            _moveValueGarageCamera -= 30f;
        }
        switch ((int)_moveValueGarageCamera)
        {
            case 0:
                _TargetPosGarage = new Vector3(-11.64f, 5.70f, 1.80f);
                _train1Details.SetActive(true);
                _train4Details.SetActive(false);
                _train2Details.SetActive(false);
                _train3Details.SetActive(false);
                _trainShopScript.Train1();
                break;
            case 30:
                _TargetPosGarage = new Vector3(1.8f, 5.70f, -7.04f);
                _train2Details.SetActive(true);
                _train1Details.SetActive(false);
                _train3Details.SetActive(false);
                _train4Details.SetActive(false);
                if (PlayerPrefs.GetInt("TRAIN2") == 1)
                {
                    _trainShopScript.Train2();
                }
                break;
            case 60:
                _TargetPosGarage = new Vector3(15.63f, 5.70f, 1.8f);
                _train3Details.SetActive(true);
                _train2Details.SetActive(false);
                _train4Details.SetActive(false);
                _train1Details.SetActive(false);
                if (PlayerPrefs.GetInt("TRAIN3") == 1)
                {
                    _trainShopScript.Train3();
                }
                break;
            case 90:
                _TargetPosGarage = new Vector3(28.89f, 5.70f, -7.04f);
                _train4Details.SetActive(true);
                _train3Details.SetActive(false);
                _train1Details.SetActive(false);
                _train2Details.SetActive(false);
                if (PlayerPrefs.GetInt("TRAIN4") == 1)
                {
                    _trainShopScript.Train4();
                }
                break;
            default:
                break;
        }
    }

    public void GarageUnlockAllButton()
    {

    }

    /// <summary>
    /// Jumps from the garage straight to the store. StoreBackButton then returns to the main menu,
    /// not to the garage.
    /// </summary>
    public void GaragePlusButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _GaragePanel.SetActive(false);
        _StorePanel.SetActive(true);
        _allTrain.SetActive(false);
        StoreTweenPlayForward();
    }

    public void GarageFreeCashButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        PlayerPrefs.SetInt("REWARD_VIDEO", 1);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }

    public void GarageBuySelectSelected()
    {

    }
    #endregion

    #region GarageWatchVideoButton
    public void FiveVideoWatchButton()
    {
        PlayerPrefs.SetInt("REWARD_VIDEO", 6);
        ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
    }
    /// <summary>
    /// Only hides the button; no unlock flag is written here.
    /// </summary>
    public void GarageWatchFiveVideoButton()
    {

        _watchFiveVideoButton.SetActive(false);
    }
    public void FiveVideoButtonTextChange()
    {
        // Reads the label from the button's first child. FIVE_VIDEO 2 gives "Watch 3" and "To
        // Unlock" on two lines. With the key missing, GetInt returns 0 and the label shows 5.
        _watchFiveVideoButton.transform.GetChild(0).GetComponent<Text>().text = "Watch " + (5 - PlayerPrefs.GetInt("FIVE_VIDEO")) + "\nTo Unlock";
    }
    #endregion

    #region ExitPanelFunction

    public void ExitYesButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

        // Application.Quit has no effect in the Unity editor, so the exit panel stays open there
        // after this call.
        Application.Quit();
    }
    public void ExitNoButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

        // Restores the menu state that MenuExitButton hid and replays the menu tweens it reset.
        _exitPanel.SetActive(false);
        _MainMenuPanel.SetActive(true);
        _allTrain.SetActive(true);
        MenuTweenPlayForward();
    }
    public void ExitMoreAppsButton()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
    }
    public void ExitGame1Link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
    }
    public void ExitGame2Link()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
    }
    #endregion

    #region InfoPanel
    public void InfoPrivacyPolicy()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        Application.OpenURL("http://privacy-policy.example/");
    }
    public void InfoPanelTouchClose()
    {
        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();
        _MainMenuPanel.SetActive(true);
        // Only the info tween plays in reverse; _infoPanel itself is not deactivated here.
        _infoPanelTween.PlayReverse();
    }
    #endregion

    #region MenuPanelTween
    /// <summary>
    /// Rewinds each of the five main-menu button tweens to its start. The menu-leaving handlers
    /// call this so that MenuTweenPlayForward on the way back replays the entrance. _infoPanelTween
    /// is not part of this group.
    /// </summary>
    public void MenuTweenReset()
    {
        _soundTween.ResetToBeginning();
        _moreTween.ResetToBeginning();
        _storeTween.ResetToBeginning();
        _garageTween.ResetToBeginning();
        _playTween.ResetToBeginning();
    }
    public void MenuTweenPlayForward()
    {
        _soundTween.PlayForward();
        _moreTween.PlayForward();
        _storeTween.PlayForward();
        _garageTween.PlayForward();
        _playTween.PlayForward();
    }
    #endregion

    #region InfoPanelTween
    public void InfoPanelTweenReset()
    {
        _infoPanelTween.ResetToBeginning();
    }
    public void InfoPanelTweenPlayFwd()
    {
        _infoPanelTween.PlayForward();
    }

    #endregion

    #region LevelPanelTween
    public void LevelRightMoveTweenReset()
    {
        _levelRightmoveButtonTween.ResetToBeginning();
    }
    public void LevelRightMoveTweenfwd()
    {
        _levelRightmoveButtonTween.PlayForward();
    }
    #endregion

    #region Trainpurchased
    /// <summary>
    /// Jumps the garage to the saved train by setting the slot value 30 above it and letting
    /// GarageLeftMoveButton step down. SELECTED_TRAIN 1 gives 30 then 0 (train 1), and 4 gives 120
    /// then 90 (train 4). Any other value, including 0 when the key is missing, leaves the garage
    /// where it was. As a side effect, the button sound plays and the garage tweens restart.
    /// </summary>
    public void SelectedTrainShow()
    {
        switch (PlayerPrefs.GetInt("SELECTED_TRAIN"))
        {
            case 1:
                _moveValueGarageCamera = 30;
                GarageLeftMoveButton();
                break;
            case 2:
                _moveValueGarageCamera = 60;
                GarageLeftMoveButton();
                break;
            case 3:
                _moveValueGarageCamera = 90;
                GarageLeftMoveButton();
                break;
            case 4:
                _moveValueGarageCamera = 120;
                GarageLeftMoveButton();
                break;
        }
    }
    #endregion

    /// <summary>
    /// Count is re-read on each pass, and an empty list makes the store loops do nothing.
    /// </summary>
    public void StoreTweenReset()
    {
        for (int i = 0; _storeButtonTweenList.Count > i; i++)
        {
            _storeButtonTweenList[i].ResetToBeginning();
        }
    }

    public void StoreTweenPlayForward()
    {
        for (int i = 0; _storeButtonTweenList.Count > i; i++)
        {
            _storeButtonTweenList[i].PlayForward();
        }
    }


    /// <summary>
    /// Called on its own when the garage opens, and after GarageTweenReset on each carousel step.
    /// </summary>
    public void GarageTweenPlayForward()
    {
        for (int i = 0; _garageDetailsTweenList.Count > i; i++)
        {
            _garageDetailsTweenList[i].PlayForward();
        }
    }

    public void GarageTweenReset()
    {
        for (int i = 0; _garageDetailsTweenList.Count > i; i++)
        {
            _garageDetailsTweenList[i].ResetToBeginning();
        }
    }

    public void AdCall()
    {
    }
}
