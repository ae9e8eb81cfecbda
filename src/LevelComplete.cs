using UnityEngine;

/// <summary>
/// The level's end, tagged complete_point. When the player engine first enters it before the level
/// has failed, the train brakes, both timers stop, the next level unlocks and the complete panel opens
/// a moment later.
/// </summary>
public class LevelComplete : MonoBehaviour
{
    public static bool _levelCompleted;

    public UIManagerGamePlay _uiManagerGamePlay;
    public AllLevelTimer _allLevelTimer;
    public PowerBreak _powerBreak;

    void Start()
    {
        _levelCompleted = false;
    }

    private void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "player_engine" && !LevelFailed._levelFail && !_levelCompleted)
        {
            _levelCompleted = true;
            _powerBreak.MyPowerBreak();
            _uiManagerGamePlay.StopTimerAfterComplete();
            _allLevelTimer.StopTimerAfterComplete();

            // Unlocks the next level, never lowers the count and never goes past 10, the last level.
            int nextLevel = PlayerPrefs.GetInt("SELECTED_LEVEL") + 1;
            if (nextLevel > 10)
            {
                nextLevel = 10;
            }
            if (PlayerPrefs.GetInt("COMPLETED_LEVEL") < nextLevel)
            {
                PlayerPrefs.SetInt("COMPLETED_LEVEL", nextLevel);
            }

            Invoke("LevelCompletedPanel", 1f);
        }
    }

    public void LevelCompletedPanel()
    {
        _uiManagerGamePlay.LevelCompletedPanelON();
    }

    /// <summary>
    /// Called by the time-out, so the complete panel cannot open after it.
    /// </summary>
    public void CompleteInvokeCancel()
    {
        CancelInvoke("LevelCompletedPanel");
    }
}
