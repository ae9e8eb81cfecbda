/*
 * Drives level selection from the grid offset held by UIController: offset 0 is level 1 and each
 * further -1000 is one level higher, down to -9000 for level 10, and a level is playable only when
 * the saved COMPLETED_LEVEL reaches its number. PlayTween opens the free-coin offer, or skips it
 * through Nothanks when the offer is suppressed. YesSure (when online) and Nothanks both end in
 * PlaySelectLevel, which saves the level under "loadlevel" and loads the "_Door" scene.
 * LoadSelectedLevel instead loads a per-level scene directly, and both paths share one coroutine
 * that mirrors load progress into fillImage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelLockUnlock : MonoBehaviour {

    /// <summary>
    /// Source of the level grid's scroll offset; both switch methods read it fresh on each call, so
    /// the level acted on is whatever the grid shows at click time.
    /// </summary>
    public UIController _uiController;

    /// <summary>
    /// Handle of the most recent async scene load; each LoadAsynchronously call overwrites it.
    /// </summary>
    AsyncOperation ao;
    public Texture _loadingbg;
    public GameObject _loadingScreen;
    public Image fillImage;

    //for Buy ,No thanks.tweenPosition
    public TweenPosition _Freecointween;
    /// <summary>
    /// Dim backdrop behind the offer panel: hidden at Start, shown by PlayTween for an unlocked
    /// level, and hidden again by Nothanks.
    /// </summary>
    public GameObject blackBg;
    /// <summary>
    /// Notice shown by YesSure when there is no network; NoconnectionCall hides it two seconds
    /// later.
    /// </summary>
    public GameObject _NoNetconnection;


    void Start()
    {
        blackBg.SetActive(false);


        // GetInt returns 0 for a missing key, so on a first run this seeds progress at 1. Every
        // level check below compares against this value; only the offset 0 case skips the check.
        if(PlayerPrefs.GetInt("COMPLETED_LEVEL") == 0)
        {
            PlayerPrefs.SetInt("COMPLETED_LEVEL", 1);
        }


    }


    /// <summary>
    /// Maps the grid offset to a level and, if that level is unlocked, opens the offer step.
    /// Example: offset -3000 is level 4, so it proceeds only when COMPLETED_LEVEL is 4 or more;
    /// with COMPLETED_LEVEL at 3 nothing happens. When OfferPromp or UnlockEveryThing is 1, the
    /// panel is not shown and Nothanks runs at once, hiding the backdrop again and starting the
    /// load.
    /// </summary>
    public void PlayTween()
    {
        // The cast truncates toward zero, so a fractional offset matches a case only if truncation
        // lands on a multiple of 1000. For example, -3000.7 becomes -3000 and matches, while
        // -2999.5 becomes -2999 and falls to default.
        int gridOffset =(int) _uiController._moveValueLevelGrid;

        switch(gridOffset)
        {
            // Level 10, the deepest offset; each following case is one level lower, with a
            // threshold one smaller.
            case -9000:
            {
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
                    {
                            
                            blackBg.SetActive(true);

                                if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                                {

                        Nothanks();

                                }

                                else{

                                    _Freecointween.PlayForward();

                                }                     
                       

                    }

                break;
            }

            case -8000:
                {
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 9)
                    {

                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();


                        }

                        else{

                            _Freecointween.PlayForward();

                        }

                    }
                    break;
                }

            case -7000:
                {
                  
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 8)
                    {

                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();
                        }

                        else{

                            _Freecointween.PlayForward();

                        }
                    }
                    break;
                }

            case -6000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 7)
                    {
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();

                        }

                        else{

                            _Freecointween.PlayForward();

                        }
                    }

                    break;
                }

            case -5000:
                {
                  
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 6)
                    {

                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();

                        }

                        else{

                            _Freecointween.PlayForward();

                        }
                    }

                    break;
                }

            case -4000:
                {
                 
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 5)
                    {
                        
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {
                            Nothanks();
                        }

                        else{

                            _Freecointween.PlayForward();

                        }
                    }

                    break;
                }

            case -3000:
                {
                
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 4)
                    {
                        
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {
                           
                            Nothanks();
                        }

                        else{

                            _Freecointween.PlayForward();
                        }

                    }
                    break;
                }

            case -2000:
                {
                  
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 3)
                    {
                        
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();

                        }

                        else{

                            _Freecointween.PlayForward();

                        }
                    }
                    break;
                }

            case -1000:
                {
                    
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 2)
                    {
                        
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();

                        }

                        else{

                            _Freecointween.PlayForward();
                        }
                    }
                    break;
                }

            // Level 1 has no progress check, so the offer step is always reachable here.
            case 0:
                {
                
                        blackBg.SetActive(true);

                        if (PlayerPrefs.GetInt("OfferPromp") == 1 || PlayerPrefs.GetInt("UnlockEveryThing") == 1)

                        {

                            Nothanks();

                        }

                        else{

                            _Freecointween.PlayForward();

                        }

                    break;
                }

            // Any offset other than the ten listed values leaves the screen unchanged.
            default:
                {

                    break;
                }
        }

    }

    /// <summary>
    /// Answer that declines the offer: reverses the panel tween, removes the backdrop, then starts
    /// the level. PlayTween also calls it directly when the offer is suppressed.
    /// </summary>
    public void Nothanks()
    {

        blackBg.SetActive(false);
        _Freecointween.PlayReverse();
        PlaySelectLevel();

    }

    /// <summary>
    /// Answer that accepts the offer. Without network it shows the notice and returns, so no level
    /// loads and the panel and backdrop stay as they are. With network it requests the rewarded
    /// video and starts the level load in the same call.
    /// </summary>
    public void YesSure()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            
            _NoNetconnection.SetActive(true);
            // Invoke finds the method by its name string, so renaming NoconnectionCall stops the
            // notice from being hidden, with no compile error.
            Invoke("NoconnectionCall",2f);
            
        }
        else{
            
                ShowRewardedVideoScript.instance.ShowRewardedVideoButtonClicked();
                // The flag is set as soon as the video is requested. This method does not look at
                // how the video ends, and the level load starts straight after; the handler grants
                // the cash only for a finished video.
                PlayerPrefs.SetInt("REWARD_VIDEO", 1);                      

                PlaySelectLevel();
        }
      
        
    }
    
    /// <summary>
    /// Called by name from YesSure's delayed Invoke.
    /// </summary>
    public void NoconnectionCall()
    {
         _NoNetconnection.SetActive(false);
    }

    /// <summary>
    /// Loads the shared "_Door" scene for the level picked by the grid offset and saves that level
    /// number under "loadlevel" for later scenes to read; it does not load a per-level scene. It
    /// repeats PlayTween's unlock checks, so calling it directly cannot start a locked level.
    /// Example: offset -8000 with COMPLETED_LEVEL 9 shows the loading screen, starts the load and
    /// saves loadlevel 9.
    /// </summary>
    public void PlaySelectLevel()
    {
        int gridOffset =(int) _uiController._moveValueLevelGrid;

        switch(gridOffset)
        {
            case -9000:
                {
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 10)
                    {

                        _loadingScreen.SetActive(true);

                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 10");
                        // Written after StartCoroutine, but the coroutine returns control here at
                        // its first yield, so this save happens in the same frame the load starts.
                        PlayerPrefs.SetInt("loadlevel", 10);

                                       
                    }

                    break;
                }

            case -8000:
                {
                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 9)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 9");
                        PlayerPrefs.SetInt("loadlevel", 9);

                    }
                    break;
                }

            case -7000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 8)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 8");
                        PlayerPrefs.SetInt("loadlevel", 8);

                    }
                    break;
                }

            case -6000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 7)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 7");
                        PlayerPrefs.SetInt("loadlevel", 7);

                    }

                    break;
                }

            case -5000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 6)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 6");
                        PlayerPrefs.SetInt("loadlevel", 6);

                    }

                    break;
                }

            case -4000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 5)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 5");
                        PlayerPrefs.SetInt("loadlevel", 5);

                    }

                    break;
                }

            case -3000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 4)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 4");
                        PlayerPrefs.SetInt("loadlevel", 4);

                    }
                    break;
                }

            case -2000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 3)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 3");
                        PlayerPrefs.SetInt("loadlevel", 3);

                    }
                    break;
                }

            case -1000:
                {

                    if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= 2)
                    {

                        _loadingScreen.SetActive(true);
                        StartCoroutine(LoadAsynchronously("_Door"));
                        Debug.Log("play level 2");
                        PlayerPrefs.SetInt("loadlevel", 2);

                    }

                    break;
                }

            // Level 1 loads whatever value COMPLETED_LEVEL holds.
            case 0:
                {


                    _loadingScreen.SetActive(true);
                    StartCoroutine(LoadAsynchronously("_Door"));
                    Debug.Log("play level 1");
                    PlayerPrefs.SetInt("loadlevel", 1);

                    break;
                }

            // An unmatched offset loads nothing and leaves the loading screen hidden.
            default:
                {

                    break;
                }
        }

    }


    /// <summary>
    /// Loads a level by number, using the scene named "_Level" plus the number (3 loads "_Level3"),
    /// and records it under SELECTED_LEVEL rather than "loadlevel". A level above COMPLETED_LEVEL
    /// is ignored. It does not activate _loadingScreen itself.
    /// </summary>
    public void LoadSelectedLevel(int level)
    {
        if (PlayerPrefs.GetInt("COMPLETED_LEVEL") >= level)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", level);

            StartCoroutine(LoadAsynchronously("_Level" + level));

        }
    }

    /// <summary>
    /// Starts the async load and copies its progress into fillImage once per frame until the
    /// operation reports done. The loop exits as soon as isDone is true, so the last value written
    /// is the progress seen on the frame before completion.
    /// </summary>
    IEnumerator LoadAsynchronously(string levelName)
    {

       ao = SceneManager.LoadSceneAsync(levelName);

        while (!ao.isDone)
        {

            fillImage.fillAmount = ao.progress;

            yield return null;

        }
    }

    void OnGUI()
    {
    }
}
