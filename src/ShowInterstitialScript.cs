using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows the interstitial ad "video" when one is ready.
/// </summary>
public class ShowInterstitialScript : MonoBehaviour
{
    public static ShowInterstitialScript instance;

    void Awake()
    {
        instance = this;
    }

    public void ShowInterstitialButtonClicked()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }
}
