/*
 * Drives the unloading scene for the trains. Each frame the stored SELECTED_TRAIN value, from 1 to
 * 4, decides which of four train objects stays active. OpenTheDoor copies the Distance and
 * Timetime prefs into temporary keys, plays the selected train's door tweens and sets that train's
 * movement flag. Update then waits four seconds on countdown1, hides the seated passenger and
 * plays the walk tween. When the walker reaches its end x it raises levelmove, which DoorClosed
 * can also raise. After one more second, levelLoad opens the _Level scene chosen by loadlevel and
 * sets the static showingrest.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DoorOut : MonoBehaviour
{

    /// <summary>
    /// Four train roots. Update keeps only the one that matches SELECTED_TRAIN (1 to 4) active.
    /// </summary>
    public GameObject DowntownTrain_1;
    public GameObject VictoriaTrain_2;
    public GameObject IronWheelTrain_3;
    public GameObject GreenHillsTrain_4;


    public GameObject Open_DoorButton;
    public GameObject Close_DoorButton;
    public GameObject passangerOutMsg;
    /// <summary>
    /// Static, so it keeps its value across scene loads. Start clears it, and levelLoad sets it
    /// true in the same call that requests a _Level scene.
    /// </summary>
    public static bool showingrest;
    public GameObject DoorCloseMsg;

    /// <summary>
    /// Door tweens for train 1. Trains 1 and 3 each have two rotation tweens, and trains 2 and 4
    /// have one position tween each. OpenTheDoor plays them forward and DoorClosed plays them in
    /// reverse.
    /// </summary>
    public TweenRotation tweenOpenDoor1_1;
    public TweenRotation tweenOpenDoor1_2;

    public TweenPosition PassWalk1_2;

    public GameObject SittingPass1_1;
    public GameObject WalkingPass1_2;

    /// <summary>
    /// Raised when a passenger finishes walking out or when DoorClosed runs. While it is set,
    /// Update adds time to countdown and calls levelLoad after one second.
    /// </summary>
    private bool levelmove;

    /// <summary>
    /// One flag per train. OpenTheDoor sets the flag for the selected train, and Update clears it
    /// when that train's walker reaches its end x.
    /// </summary>
    private bool movement1;
    private bool movement2;
    private bool movement3;
    private bool movement4;


    /// <summary>
    /// countdown times the one-second wait before levelLoad and is reset to zero there. countdown1
    /// times the four-second wait before the walk starts and is never reset in this class, so it
    /// keeps its value while the scene stays loaded.
    /// </summary>
    private float countdown;
    private float countdown1;




    public TweenPosition tweenOpenDoor2_1;
    public TweenPosition PassWalk2_2;
    public GameObject SittingPass2_1;
    public GameObject WalkingPass2_2;




    public TweenRotation tweenOpenDoor3_1;
    public TweenRotation tweenOpenDoor3_2;

    public TweenPosition PassWalk3_2;

    public GameObject SittingPass3_1;
    public GameObject WalkingPass3_2;



    public TweenPosition tweenOpenDoor4_1;

    public TweenPosition PassWalk4_2;

    public GameObject SittingPass4_1;
    public GameObject WalkingPass4_2;





    // Use this for initialization
    void Start()
    {
        // The open button image starts shown and the close button image starts hidden. OpenTheDoor
        // and DoorClosed each hide their own button's image when they run.
        Open_DoorButton.GetComponent<Image>().enabled = true;
        Close_DoorButton.GetComponent<Image>().enabled = false;

        movement1 = false;
        movement2 = false;
        movement3 = false;
        movement4 = false;
        showingrest = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied every frame, so changing SELECTED_TRAIN while the scene runs swaps the
        // visible train. Any value outside 1 to 4 (GetInt returns 0 for a missing key) leaves
        // every train in its current state.
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
        {
            DowntownTrain_1.SetActive(true);

            VictoriaTrain_2.SetActive(false);
            IronWheelTrain_3.SetActive(false);
            GreenHillsTrain_4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
        {
            VictoriaTrain_2.SetActive(true);

            DowntownTrain_1.SetActive(false);
            IronWheelTrain_3.SetActive(false);
            GreenHillsTrain_4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
        {
            IronWheelTrain_3.SetActive(true);

            VictoriaTrain_2.SetActive(false);
            DowntownTrain_1.SetActive(false);
            GreenHillsTrain_4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
        {
            GreenHillsTrain_4.SetActive(true);

            VictoriaTrain_2.SetActive(false);
            IronWheelTrain_3.SetActive(false);
            DowntownTrain_1.SetActive(false);
        }





        // At 60 frames per second deltaTime is about 0.0167, so countdown1 passes 4 after roughly
        // 240 frames. It then stays above 4, so the passenger is hidden, the message shown and the
        // walk tween played forward on every frame until the flag clears.
        if (movement1)
        {
            countdown1 += 1 * Time.deltaTime;

            if (countdown1 > 4)
            {


                SittingPass1_1.SetActive(false);
                passangerOutMsg.SetActive(true);
                PassWalk1_2.PlayForward();


            }

            // The walk counts as finished only when x equals exactly 10. At that point the message
            // is hidden and levelmove starts the one-second wait.
            if (WalkingPass1_2.transform.position.x == 10f)
            {
                passangerOutMsg.SetActive(false);
                movement1 = false;
                levelmove = true;
            }

        }


        if (movement2)
        {
            countdown1 += 1 * Time.deltaTime;

            if (countdown1 > 4)
            {


                SittingPass2_1.SetActive(false);
                passangerOutMsg.SetActive(true);
                PassWalk2_2.PlayForward();


            }

            if (WalkingPass2_2.transform.position.x == 10f)
            {
                passangerOutMsg.SetActive(false);
                movement2 = false;
                levelmove = true;
            }

        }



        if (movement3)
        {
            countdown1 += 1 * Time.deltaTime;

            if (countdown1 > 4)
            {


                SittingPass3_1.SetActive(false);
                passangerOutMsg.SetActive(true);
                PassWalk3_2.PlayForward();


            }

            // Trains 3 and 4 use their own end positions, -16.24 and -17.58, in place of 10.
            if (WalkingPass3_2.transform.position.x == -16.24f)
            {
                passangerOutMsg.SetActive(false);
                movement3 = false;
                levelmove = true;
            }

        }

        if (movement4)
        {
            countdown1 += 1 * Time.deltaTime;

            if (countdown1 > 4)
            {


                SittingPass4_1.SetActive(false);
                passangerOutMsg.SetActive(true);
                PassWalk4_2.PlayForward();


            }

            if (WalkingPass4_2.transform.position.x == -17.58f)
            {
                passangerOutMsg.SetActive(false);
                movement4 = false;
                levelmove = true;
            }

        }

        // Shared by both ways out of the scene. countdown is zeroed and levelmove cleared before
        // levelLoad runs, so the load is requested only once per raise.
        if (levelmove)
        {

            countdown += 1 * Time.deltaTime;

            if (countdown > 1)
            {

                DoorCloseMsg.SetActive(false);
                countdown = 0f;
                levelmove = false;

                levelLoad();

            }
        }





    }

    /// <summary>
    /// Copies the current Distance and Timetime strings into TempDistance and TempTime before
    /// anything else. It then starts the selected train's door tweens, hides the open button image
    /// and sets that train's movement flag. If no train matches, only the two copies happen.
    /// </summary>
    public void OpenTheDoor()
    {
        PlayerPrefs.SetString("TempDistance", PlayerPrefs.GetString("Distance"));
        print("TempDistance......................." + PlayerPrefs.GetString("TempDistance"));
        PlayerPrefs.SetString("TempTime", PlayerPrefs.GetString("Timetime"));


        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
        {
            tweenOpenDoor1_1.PlayForward();
            tweenOpenDoor1_2.PlayForward();
            Open_DoorButton.GetComponent<Image>().enabled = false;
            movement1 = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
        {
            tweenOpenDoor2_1.PlayForward();

            Open_DoorButton.GetComponent<Image>().enabled = false;
            movement2 = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
        {
            tweenOpenDoor3_1.PlayForward();
            tweenOpenDoor3_2.PlayForward();

            Open_DoorButton.GetComponent<Image>().enabled = false;
            movement3 = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
        {
            tweenOpenDoor4_1.PlayForward();

            Open_DoorButton.GetComponent<Image>().enabled = false;
            movement4 = true;
        }
    }//OpenTheDoor Ends Here..............

    /// <summary>
    /// Reverses the selected train's door tweens, hides the close button image, shows the
    /// door-closing message and raises levelmove. The level therefore loads about one second later,
    /// whether or not a passenger has walked out.
    /// </summary>
    public void DoorClosed()
    {
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
        {
            tweenOpenDoor1_1.PlayReverse();
            tweenOpenDoor1_2.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;

            DoorCloseMsg.SetActive(true);

            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
        {
            tweenOpenDoor2_1.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorCloseMsg.SetActive(true);
            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
        {
            tweenOpenDoor3_1.PlayReverse();
            tweenOpenDoor3_2.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorCloseMsg.SetActive(true);
            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
        {
            tweenOpenDoor4_1.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorCloseMsg.SetActive(true);
            levelmove = true;
        }
    }

    /// <summary>
    /// Maps loadlevel 1 to 10 onto a SELECTED_LEVEL of the same number and the scene named _Level
    /// plus that number. For example, loadlevel 7 stores SELECTED_LEVEL 7 and loads _Level7. Any
    /// other value loads nothing and leaves showingrest unchanged, and because the caller has
    /// already cleared levelmove, no second attempt follows.
    /// </summary>
    public void levelLoad()
    {
        if (PlayerPrefs.GetInt("loadlevel") == 1)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 1);
            SceneManager.LoadScene("_Level1");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 2)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 2);
            SceneManager.LoadScene("_Level2");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 3)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 3);
            SceneManager.LoadScene("_Level3");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 4)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 4);
            SceneManager.LoadScene("_Level4");
            showingrest = true;
        }

        if (PlayerPrefs.GetInt("loadlevel") == 5)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 5);
            SceneManager.LoadScene("_Level5");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 6)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 6);
            SceneManager.LoadScene("_Level6");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 7)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 7);
            SceneManager.LoadScene("_Level7");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 8)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 8);
            SceneManager.LoadScene("_Level8");
            showingrest = true;
        }

        if (PlayerPrefs.GetInt("loadlevel") == 9)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 9);
            SceneManager.LoadScene("_Level9");
            showingrest = true;

        }
        if (PlayerPrefs.GetInt("loadlevel") == 10)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 10);
            SceneManager.LoadScene("_Level10");
            showingrest = true;

        }
    }

}
