/*
 * Drives the boarding scene for the trains. Each frame SELECTED_TRAIN (1 to 4) keeps one of four
 * trains active. OpenTheDoor plays that train's door tweens, shows the boarding message and sets
 * its walk flag. Update then plays the walk tween until the walker reaches its end x, swaps it for
 * a seated copy and reveals the close button. DoorClosed reverses the doors and raises levelmove;
 * three seconds later, levelLoad opens the _Level scene chosen by loadlevel. The pause, resume,
 * retry, home and sound handlers control Time.timeScale, AudioListener.pause and the SOUND
 * preference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Dooropen : MonoBehaviour
{
    /// <summary>
    /// Walk tweens by train: tweenManwalk serves train 1, tweenwomenwalk2 train 2, tweenwomenwalk3
    /// train 3 and tweenwomenwalk train 4.
    /// </summary>
    public TweenPosition tweenManwalk;
    public TweenPosition tweenwomenwalk;
    public TweenPosition tweenwomenwalk2;
    public TweenPosition tweenwomenwalk3;
    public TweenRotation tweenOpenDoor;
    public TweenRotation tweenOpenDoor2;
    public TweenRotation tweenOpenDoor3_1;
    public TweenRotation tweenOpenDoor3_2;
    public TweenPosition tweenOpenDoor4;

    public TweenPosition tweenOpenDoor22;                       //end At train2 Selected While Opening Door

    /// <summary>
    /// One flag per train, set by OpenTheDoor. While a flag is set, Update plays that train's walk
    /// tween every frame until the walker reaches its end x.
    /// </summary>
    private bool Manwalk;
    private bool Manwalk2;
    private bool Manwalk3;
    private bool Manwalk4;

    private bool levelmove;

    public GameObject manwalk;
    public GameObject manwalk_sitting;                         //end At train1 Selected While Opening Door
    public GameObject womenwalk4;
    public GameObject womenwalk4_sitting;

    public GameObject womenwalk2;
    public GameObject womenwalk2_sitting;

    public GameObject womenwalk3;
    public GameObject womenwalk3_sitting;





    public GameObject DowntownTrain_1;
    public GameObject VictoriaTrain_2;
    public GameObject IronWheelTrain_3;
    public GameObject GreenHillsTrain_4;


    public GameObject Open_DoorButton;
    public GameObject Close_DoorButton;
    public GameObject PassangerBoard;
    public GameObject DoorClosing;
    

    public GameObject sound_on;
    public GameObject sound_off;

    public GameObject PausePanel;

    private float countdown;

    public GameObject _pauseSoundButton;




    /// <summary>
    /// Static, and set false in Start each time this scene starts.
    /// </summary>
    public static bool sceneload;


    /// <summary>
    /// Only manwalk is activated here. levelmove and all four walk flags start cleared, with the
    /// open button image shown and the close button image hidden.
    /// </summary>
    void Start()
    {
        sceneload = false;

        manwalk.SetActive(true);

        levelmove = false;
        Manwalk = false;
        Manwalk2 = false;
        Manwalk3 = false;
        Manwalk4 = false;


        Open_DoorButton.GetComponent<Image>().enabled = true;
        Close_DoorButton.GetComponent<Image>().enabled = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Re-applied every frame. A SELECTED_TRAIN outside 1 to 4 leaves all four trains in their
        // current state.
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



        if (Manwalk)
        {
            tweenManwalk.PlayForward();

            // Boarding ends only when x equals exactly 5, or 4 for train 2. The walker is then
            // swapped for its seated copy, the close button image appears and the boarding message
            // hides, so DoorClosed follows boarding.
            if (manwalk.transform.position.x == 5f)
            {
                manwalk.SetActive(false);
                manwalk_sitting.SetActive(true);

                Close_DoorButton.GetComponent<Image>().enabled = true;
                PassangerBoard.SetActive(false);
                Manwalk = false;
            }

        }


        // Set by DoorClosed. The wait here is three seconds, about 180 frames at 60 frames per
        // second. While PauseGame holds timeScale at 0, deltaTime is 0 and this wait stops.
        if (levelmove)
        {

            countdown += 1 * Time.deltaTime;

            if (countdown > 3)
            {

                DoorClosing.SetActive(false);

                levelLoad();
                countdown = 0f;
                levelmove = false;
            }
        }




        // Trains 2 to 4 also switch on the walker's Animator every frame while walking; train 1
        // does not.
        if (Manwalk4)
        {
            womenwalk4.GetComponent<Animator>().enabled = true;

            tweenwomenwalk.PlayForward();

            if (womenwalk4.transform.position.x == 5f)
            {
                womenwalk4.SetActive(false);
                womenwalk4_sitting.SetActive(true);

                Close_DoorButton.GetComponent<Image>().enabled = true;
                PassangerBoard.SetActive(false);
                Manwalk4 = false;

            }

        }


        if (Manwalk2)
        {

            womenwalk2.GetComponent<Animator>().enabled = true;

            tweenwomenwalk2.PlayForward();

            if (womenwalk2.transform.position.x == 4f)
            {
                womenwalk2.SetActive(false);
                womenwalk2_sitting.SetActive(true);

                Close_DoorButton.GetComponent<Image>().enabled = true;
                PassangerBoard.SetActive(false);
                Manwalk2 = false;
            }

        }


        if (Manwalk3)
        {

            womenwalk3.GetComponent<Animator>().enabled = true;

            tweenwomenwalk3.PlayForward();

            if (womenwalk3.transform.position.x == 5f)
            {

                womenwalk3.SetActive(false);
                womenwalk3_sitting.SetActive(true);

                Close_DoorButton.GetComponent<Image>().enabled = true;
                PassangerBoard.SetActive(false);
                Manwalk3 = false;

            }

        }



    }


    /// <summary>
    /// Plays the selected train's door tweens forward, hides the open button image, shows the
    /// boarding message and sets that train's walk flag. A SELECTED_TRAIN outside 1 to 4 does
    /// nothing.
    /// </summary>
    public void OpenTheDoor()
    {
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
        {
            tweenOpenDoor.PlayForward();
            tweenOpenDoor2.PlayForward();


            Open_DoorButton.GetComponent<Image>().enabled = false;
            PassangerBoard.SetActive(true);
            Manwalk = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
        {
            tweenOpenDoor22.PlayForward();


            Open_DoorButton.GetComponent<Image>().enabled = false;
            PassangerBoard.SetActive(true);
            Manwalk2 = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
        {
            tweenOpenDoor3_1.PlayForward();
            tweenOpenDoor3_2.PlayForward();


            Open_DoorButton.GetComponent<Image>().enabled = false;
            PassangerBoard.SetActive(true);
            Manwalk3 = true;
        }
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
        {
            tweenOpenDoor4.PlayForward();


            Open_DoorButton.GetComponent<Image>().enabled = false;
            PassangerBoard.SetActive(true);
            Manwalk4 = true;
        }
    }

    /// <summary>
    /// Reverses the same door tweens, hides the close button image, shows DoorClosing and raises
    /// levelmove, so the level loads about three seconds later.
    /// </summary>
    public void DoorClosed()
    {
        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
        {
            tweenOpenDoor.PlayReverse();
            tweenOpenDoor2.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorClosing.SetActive(true);
            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
        {
            tweenOpenDoor22.PlayReverse();


            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorClosing.SetActive(true);
            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
        {
            tweenOpenDoor3_1.PlayReverse();
            tweenOpenDoor3_2.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorClosing.SetActive(true);
            levelmove = true;
        }

        if (PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
        {
            tweenOpenDoor4.PlayReverse();

            Close_DoorButton.GetComponent<Image>().enabled = false;
            DoorClosing.SetActive(true);
            levelmove = true;
        }

    }


    /// <summary>
    /// Uses the same mapping as DoorOut.levelLoad: loadlevel n from 1 to 10 stores SELECTED_LEVEL n
    /// and loads _Level plus n, and other values load nothing. Unlike DoorOut.levelLoad, no static
    /// flag is set here.
    /// </summary>
    public void levelLoad()
    {
        if (PlayerPrefs.GetInt("loadlevel") == 1)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 1);
            SceneManager.LoadScene("_Level1");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 2)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 2);
            SceneManager.LoadScene("_Level2");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 3)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 3);
            SceneManager.LoadScene("_Level3");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 4)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 4);
            SceneManager.LoadScene("_Level4");
        }

        if (PlayerPrefs.GetInt("loadlevel") == 5)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 5);
            SceneManager.LoadScene("_Level5");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 6)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 6);
            SceneManager.LoadScene("_Level6");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 7)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 7);
            SceneManager.LoadScene("_Level7");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 8)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 8);
            SceneManager.LoadScene("_Level8");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 9)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 9);
            SceneManager.LoadScene("_Level9");
        }
        if (PlayerPrefs.GetInt("loadlevel") == 10)
        {
            PlayerPrefs.SetInt("SELECTED_LEVEL", 10);
            SceneManager.LoadScene("_Level10");
        }
    }


    /// <summary>
    /// The panel is always shown, but audio and time are frozen only when timeScale is exactly 1. A
    /// second call while already paused changes nothing else.
    /// </summary>
    public void PauseGame()
    {
        PausePanel.SetActive(true);
        if (Time.timeScale == 1)
        {


            AudioListener.pause = true;
            Time.timeScale = 0;


        }



    }

    /// <summary>
    /// Requests the menu scene, then restores timeScale to 1. AudioListener.pause is left unchanged
    /// here.
    /// </summary>
    public void Home_Door()
    {
        SceneManager.LoadScene("Main Menu");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Undoes PauseGame: hides the panel, sets timeScale back to 1 and resumes audio.
    /// </summary>
    public void Continue_Door()
    {
        PausePanel.SetActive(false);
        Time.timeScale = 1;
        AudioListener.pause = false;

    }

    /// <summary>
    /// Reloads the _Door scene and restores both time and audio.
    /// </summary>
    public void Retry_Door()
    {
        SceneManager.LoadScene("_Door");
        Time.timeScale = 1;
        AudioListener.pause = false;
    }

    /// <summary>
    /// Toggles the SOUND preference between ON and OFF, swaps the on and off icons and moves the
    /// button. ON is tested first, and a stored value containing neither ON nor OFF leaves
    /// everything unchanged.
    /// </summary>
    public void PauseSoundButton()
    {
        if (PlayerPrefs.GetString("SOUND").Contains("ON"))
        {
            PlayerPrefs.SetString("SOUND", "OFF");
            // The button jumps to x = 200 for off and x = 140 for on.
            sound_on.SetActive(false);
            sound_off.SetActive(true);
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(200f, 16f, 0f);
        }
        else if (PlayerPrefs.GetString("SOUND").Contains("OFF"))
        {
            PlayerPrefs.SetString("SOUND", "ON");
            sound_on.SetActive(true);
            sound_off.SetActive(false);
            _pauseSoundButton.GetComponent<RectTransform>().localPosition = new Vector3(140f, 16f, 0f);
        }
    }


}
