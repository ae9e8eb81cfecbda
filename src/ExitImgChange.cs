/*
 * Shows one of five exit panels, chosen by the rang value of the linked UIController and
 * re-applied every frame. The panel matching rang is activated and the other four are deactivated.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExitImgChange : MonoBehaviour
{
    public GameObject ExitAds1;
    public GameObject ExitAds2;
    public GameObject ExitAds3;
    public GameObject ExitAds4;
    public GameObject ExitAds5;

    public UIController UIcont;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // Values 1 to 5 each select a panel. Any other rang leaves all five panels in whatever
        // state they last had.
        if (UIcont.rang == 1)
        {

            ExitAds1.SetActive(true);
            ExitAds2.SetActive(false);
            ExitAds3.SetActive(false);

            ExitAds4.SetActive(false);
            ExitAds5.SetActive(false);
        }
        if (UIcont.rang == 2)
        {
            ExitAds1.SetActive(false);
            ExitAds2.SetActive(true);
            ExitAds3.SetActive(false);

            ExitAds4.SetActive(false);
            ExitAds5.SetActive(false);
        }
        if (UIcont.rang == 3)
        {
            ExitAds1.SetActive(false);
            ExitAds2.SetActive(false);
            ExitAds3.SetActive(true);

            ExitAds4.SetActive(false);
            ExitAds5.SetActive(false);
        }
        if (UIcont.rang == 4)
        {
            ExitAds1.SetActive(false);
            ExitAds2.SetActive(false);
            ExitAds3.SetActive(false);

            ExitAds4.SetActive(true);
            ExitAds5.SetActive(false);
        }
        if (UIcont.rang == 5)
        {
            ExitAds1.SetActive(false);
            ExitAds2.SetActive(false);
            ExitAds3.SetActive(false);

            ExitAds4.SetActive(false);
            ExitAds5.SetActive(true);
        }
    }
}
