/*
 * Runs the special-offer sheet. Button handlers open and close the offer and congratulation tweens
 * together with a shared black backdrop. Update shows the congratulation once for each time the
 * static Purchaser.OfferCongrats flag is set, then clears it.
 */
using UnityEngine;

public class offer_sheet : MonoBehaviour {

    public TweenPosition Offersheet;
    public TweenPosition OffersheetCongts;
    public GameObject OfferSheetBlackPage;
    public GameObject OfferSheetProp;

    public GameObject SpecialOfferBox;
    public GameObject SpecialOfferBoxEffect;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Purchaser.OfferCongrats == true)
        {
            OffersheetCongts.PlayForward();
            OfferSheetBlackPage.SetActive(true);
            Purchaser.OfferCongrats = false;
        }

        // Once OfferPromp is 1, the offer box, its effect and the prop are hidden every frame, so
        // re-enabling them elsewhere lasts only until the next Update.
        if (PlayerPrefs.GetInt("OfferPromp") == 1)
        {
            SpecialOfferBox.SetActive(false);
            SpecialOfferBoxEffect.SetActive(false);
            OfferSheetProp.SetActive(false);

        }
        
    }
    public void OfferSheet()
    {
        OfferSheetBlackPage.SetActive(true);
        Offersheet.PlayForward();
    }
    public void OfferSheetCross()
    {   
        Offersheet.PlayReverse();
        OfferSheetBlackPage.SetActive(false);
    }
    public void OfferSheetCongrats()
    {
        OffersheetCongts.PlayForward();
         OfferSheetBlackPage.SetActive(true);
    }
    /// <summary>
    /// Closing the congratulation also hides the offer box, its effect and the prop, and stores
    /// createdoffer as 2.
    /// </summary>
    public void OfferSheetCongratsCross()
    {
        OffersheetCongts.PlayReverse();
        OfferSheetBlackPage.SetActive(false);
        SpecialOfferBox.SetActive(false);
        SpecialOfferBoxEffect.SetActive(false);
        OfferSheetProp.SetActive(false);

        PlayerPrefs.SetInt("createdoffer", 2);
    }
}
