/*
 * Hides the splash screen when a 10-second countdown runs out, or earlier as soon as the
 * rewardedVideo ad placement reports ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class StartPromp : MonoBehaviour
{

    private float timer = 10;
    public GameObject splashScreen;
    void Start()
    {

    }


    void Update()
    {

        if (timer >= 0)
        {
            timer -= Time.deltaTime;

        }
        // timer is clamped at 0, so from then on the splash is deactivated every frame.
        if (timer <= 0)
        {
            splashScreen.SetActive(false);

            timer = 0;

        }


        if (Advertisement.IsReady("rewardedVideo") && splashScreen != null)
        {
            splashScreen.SetActive(false);
        }
    }


}
