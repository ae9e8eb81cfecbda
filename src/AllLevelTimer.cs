/*
 * Runs a second countdown, only when the saved SELECTED_LEVEL is 1. Start zeroes the budget, then
 * AllTimer loads 80 seconds and schedules TimerStart every second after a one-second delay. Each
 * tick writes minutes and seconds to its own text. At zero it sets LevelFailed._levelFail and
 * hands the timeout to UIManagerGamePlay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AllLevelTimer : MonoBehaviour
{
    public Text _leveltimer;
    public float _givenTime;
    public UIManagerGamePlay _UiManagergamePlay;

    void Start()
    {
        _givenTime = 0;
        AllTimer();
    }

    void Update()
    {

    }

    public void AllTimer()
    {
        int _currentLEVEL = PlayerPrefs.GetInt("SELECTED_LEVEL");

        if (_currentLEVEL == 1)
        {
            _givenTime = (1 * 60 + 20);
            InvokeRepeating("TimerStart", 1f, 1f);
        }
    }

    public void TimerStart()
    {
        // Like the main timer, while the level is failed this one neither counts nor ends. It
        // ignores the completed flag, so StopTimerAfterComplete stops it.
        if (_givenTime >= 1 && !LevelFailed._levelFail)
        {
            // The budget drops before it is shown, so the first tick turns 80 into 79 and displays
            // "01 : 19".
            float timeLeft = _givenTime -= 1;
            float minutes = Mathf.Floor(timeLeft / 60);
            float seconds = timeLeft % 60;
            _leveltimer.text = minutes.ToString("00") + " : " + seconds.ToString("00");
        }
        else if (!LevelFailed._levelFail)
        {
            CancelInvoke("TimerStart");
            LevelFailed._levelFail = true;
            _UiManagergamePlay.LevelFailWhenTimeOut();
        }
    }

    public void StopTimerAfterComplete()
    {
        CancelInvoke("TimerStart");
    }
}
