/*
 * Shows a coin-purchase congratulation. When the static Purchaser.GetcoinsCongrats flag is set,
 * Update shows the backdrop, plays the tween and clears the flag, so it fires once per set.
 * GotPointsCross undoes both.
 */
using UnityEngine;

public class GotPoint_sheet : MonoBehaviour
{

    public TweenPosition GotpointsCongts;
    public GameObject OfferSheetBlackPage_store;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Purchaser.GetcoinsCongrats == true)
        {
            OfferSheetBlackPage_store.SetActive(true);
            GotpointsCongts.PlayForward();
            Purchaser.GetcoinsCongrats = false;
        }
    }
    public void GotPointsCross()
    {
        OfferSheetBlackPage_store.SetActive(false);
        GotpointsCongts.PlayReverse();

    }
}
