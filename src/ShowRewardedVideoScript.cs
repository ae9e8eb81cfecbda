using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the rewarded video "rewardedVideo" when one is ready. A finished video grants the reward
/// that REWARD_VIDEO names, on the objects of the open scene; a skipped or failed one grants nothing.
/// </summary>
public class ShowRewardedVideoScript : MonoBehaviour
{
    public static ShowRewardedVideoScript instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowRewardedVideoButtonClicked()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        switch (PlayerPrefs.GetInt("REWARD_VIDEO"))
        {
            case 1:
                // Free cash.
                PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt("TOTAL_COIN") + 200);
                UIController._unityReward_200 = true;
                break;
            case 2:
                // The store's video.
                PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt("TOTAL_COIN") + 500);
                UIController._unityReward_500 = true;
                break;
            case 3:
                FindObjectOfType<UIManagerGamePlay>().RespwanWatchVideoWhenCrashed();
                break;
            case 4:
                FindObjectOfType<UIManagerGamePlay>().AddMoreTime2ndChance();
                break;
            case 5:
                FindObjectOfType<UIManagerGamePlay>().CashDoubler();
                break;
            case 6:
                PlayerPrefs.SetInt("FIVE_VIDEO", PlayerPrefs.GetInt("FIVE_VIDEO") + 1);
                FindObjectOfType<UIController>().FiveVideoButtonTextChange();
                FindObjectOfType<TrainShop>().WatchFiveVideoUnlock2ndTrain();
                break;
        }
    }
}
