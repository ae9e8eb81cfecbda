/*
 * Runs the garage where four trains are bought and selected, with all state in PlayerPrefs: TRAIN2
 * to TRAIN4 mark ownership with 1, SELECTED_TRAIN holds 1 to 4, and TOTAL_COIN is the balance.
 * Train 1 has no ownership key and is always selectable. Each button shows _trainSELECTED for the
 * current train, _trainSELECT for another owned train, and keeps its scene sprite if unowned.
 * Awake builds this state from saved prefs, Update keeps the coin label and price tags in step
 * every frame, and the TrainN handlers buy, select, or send the player to the store.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainShop : MonoBehaviour {


	/// <summary>
	/// Prices in coins, set in the Inspector; train 1 has no price.
	/// </summary>
	public int _train2Price;
	public int _train3Price;
	public int _train4Price;

	public Image _train1BUY;
	public Image _train2BUY;
	public Image _train3BUY;
	public Image _train4BUY;

	public Sprite _trainSELECT;
	public Sprite _trainSELECTED;

	public GameObject _train2CashImg;
	public GameObject _train3CashImg;
	public GameObject _train4CashImg;

	public GameObject _storepanel;
	public GameObject _garagePanel;
    public GameObject _allTrain;

	public Text _totalCoins;
    public GameObject _unlockAlltrainButton;

	public UIController _uiController;


	// Use this for initialization
	void Awake () {

		// A missing key reads as 0, so a first run selects train 1 and saves it before the switch
		// below reads it.
		if (PlayerPrefs.GetInt ("SELECTED_TRAIN") == 0) {
			_train1BUY.sprite = _trainSELECTED;
			PlayerPrefs.SetInt ("SELECTED_TRAIN", 1);
		}

        // When all three paid trains are owned, the unlock-all button is hidden at load; each
        // purchase path repeats this check.
        if(PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
        {
            _unlockAlltrainButton.SetActive(false);
        }

		// A saved value outside 1 to 4 hits default and leaves every sprite as set in the scene.
		switch (PlayerPrefs.GetInt ("SELECTED_TRAIN")) {
		case 1:
			{
				_train1BUY.sprite = _trainSELECTED;

				 //train3
				if(PlayerPrefs.GetInt("TRAIN3") == 1)
				_train3BUY.sprite = _trainSELECT;
					
				//train 4
				if(PlayerPrefs.GetInt("TRAIN4") == 1)
				_train4BUY.sprite = _trainSELECT;
					
				//train2
				if(PlayerPrefs.GetInt("TRAIN2") == 1)
				_train2BUY.sprite = _trainSELECT;

				break;
			}
		case 2:
			{
				_train2BUY.sprite = _trainSELECTED;
					
				//train3
				if(PlayerPrefs.GetInt("TRAIN3") == 1)
				_train3BUY.sprite = _trainSELECT;
					
				//train4
				if(PlayerPrefs.GetInt("TRAIN4") == 1)
				_train4BUY.sprite = _trainSELECT;
					
				//train1

				_train1BUY.sprite = _trainSELECT;

				break;
			}
		case 3:
			{
				_train3BUY.sprite = _trainSELECTED;

				//train2
				if(PlayerPrefs.GetInt("TRAIN2") == 1)
				_train2BUY.sprite = _trainSELECT;


				if(PlayerPrefs.GetInt("TRAIN4") == 1)
				_train4BUY.sprite = _trainSELECT;	

				//train1
				_train1BUY.sprite = _trainSELECT;
				break;
			}	
		case 4:
			{
				_train4BUY.sprite = _trainSELECTED;
					
				//train3
				if(PlayerPrefs.GetInt("TRAIN3") == 1)
				_train3BUY.sprite = _trainSELECT;

				//train2
				if(PlayerPrefs.GetInt("TRAIN2") == 1)
				_train2BUY.sprite = _trainSELECT;

				//train1
				_train1BUY.sprite = _trainSELECT;

				break;
			}	
		default:
			break;
		}
        

		if (PlayerPrefs.GetInt("TRAIN2") == 1) {
        	_train2CashImg.SetActive (false);
		}

		if (PlayerPrefs.GetInt("TRAIN3") == 1) {
			_train3CashImg.SetActive (false);
		}

		if (PlayerPrefs.GetInt("TRAIN4") == 1) {
			_train4CashImg.SetActive (false);
		}

	}

	/// <summary>
	/// Polls prefs every frame, so coin changes made by other components appear without a callback,
	/// and the price tags of owned trains are hidden again on each frame.
	/// </summary>
	private void Update()
	{
		_totalCoins.text = PlayerPrefs.GetInt ("TOTAL_COIN").ToString ();

		if (PlayerPrefs.GetInt("TRAIN2") == 1) {

			_train2CashImg.SetActive (false);
		}

		if (PlayerPrefs.GetInt("TRAIN3") == 1) {

			_train3CashImg.SetActive (false);
		}

		if (PlayerPrefs.GetInt("TRAIN4") == 1) {
			
			_train4CashImg.SetActive (false);
		}
	}


	/// <summary>
	/// Train 1 is always owned, so this only moves the selected sprite from the previously selected
	/// train to train 1; pressing it while train 1 is already selected only plays the click sound.
	/// </summary>
	public void Train1(){

        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

		if(PlayerPrefs.GetInt("SELECTED_TRAIN") != 1){

			if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
			_train2BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
			_train3BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
			_train4BUY.sprite = _trainSELECT;


			_train1BUY.sprite = _trainSELECTED;
			PlayerPrefs.SetInt("SELECTED_TRAIN", 1);

			Debug.Log ("Train 1 Selected");

		}


	}

	/// <summary>
	/// Three outcomes, tested in order: buy if unowned and affordable, select if owned and not
	/// selected, or open the store if unowned and unaffordable. Buying does not select; a second
	/// press does. Example: with TOTAL_COIN 500 and a price of 300, the first press leaves 200
	/// coins and shows the select sprite. Pressing while train 2 is already selected only plays the
	/// click sound.
	/// </summary>
	public void Train2(){

        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

		if(PlayerPrefs.GetInt("TOTAL_COIN") >= _train2Price && PlayerPrefs.GetInt("TRAIN2") == 0){

			Debug.Log ("Train 2 First Time Buy");

			PlayerPrefs.SetInt ("TRAIN2", 1);
			_train2BUY.sprite = _trainSELECT;
			PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt ("TOTAL_COIN") - _train2Price);
			_train2CashImg.SetActive (false);
            // Only the train 2 purchase sets this flag; Train3 and Train4 do not.
            PlayerPrefs.SetInt("watchremove", 1);

            if(PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
            {
                _unlockAlltrainButton.SetActive(false);
            }

		}
		else if(PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("SELECTED_TRAIN") != 2){

			if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
			_train1BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
			_train3BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
			_train4BUY.sprite = _trainSELECT;


			_train2BUY.sprite = _trainSELECTED;
			PlayerPrefs.SetInt("SELECTED_TRAIN", 2);
			Debug.Log ("Train 2 Selected");

		}
		else if(PlayerPrefs.GetInt("TOTAL_COIN") < _train2Price && PlayerPrefs.GetInt("TRAIN2") == 0) {

				// The garage and train views are hidden before the store tween plays, so only the
				// store panel is visible.
				_storepanel.SetActive (true);
				_garagePanel.SetActive (false);
                _allTrain.SetActive(false);

			 _uiController.StoreTweenPlayForward ();

			Debug.Log ("Insufficient Coins");

		}

	}

	/// <summary>
	/// Same three-way flow as Train2, using train 3's key, price and sprites.
	/// </summary>
	public void Train3(){

        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

		if(PlayerPrefs.GetInt("TOTAL_COIN") >= _train3Price && PlayerPrefs.GetInt("TRAIN3") == 0){
			PlayerPrefs.SetInt ("TRAIN3", 1);
			_train3BUY.sprite = _trainSELECT;
			PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt ("TOTAL_COIN") - _train3Price);
			_train3CashImg.SetActive (false);

            if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
            {
                _unlockAlltrainButton.SetActive(false);
            }

		}
		else if(PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("SELECTED_TRAIN") != 3){

			if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
				_train1BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
				_train2BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 4)
				_train4BUY.sprite = _trainSELECT;


			_train3BUY.sprite = _trainSELECTED;
			PlayerPrefs.SetInt("SELECTED_TRAIN", 3);

		}

		else if(PlayerPrefs.GetInt("TOTAL_COIN") < _train3Price && PlayerPrefs.GetInt("TRAIN3") == 0) {

				_storepanel.SetActive (true);
				_garagePanel.SetActive (false);
                _allTrain.SetActive(false);
		

			 _uiController.StoreTweenPlayForward ();

			Debug.Log ("Insufficient Coins");

		}

	}

	/// <summary>
	/// Same three-way flow as Train2, using train 4's key, price and sprites.
	/// </summary>
	public void Train4(){

        ButtonSoundManager._buttonSoundMannager.ButtonPlaySound();

		if(PlayerPrefs.GetInt("TOTAL_COIN") >= _train4Price && PlayerPrefs.GetInt("TRAIN4") == 0){
			PlayerPrefs.SetInt ("TRAIN4", 1);
			_train4BUY.sprite = _trainSELECT;
			PlayerPrefs.SetInt("TOTAL_COIN", PlayerPrefs.GetInt ("TOTAL_COIN") - _train4Price);
			_train4CashImg.SetActive (false);

            if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
            {
                _unlockAlltrainButton.SetActive(false);
            }

		}
		else if(PlayerPrefs.GetInt("TRAIN4") == 1 && PlayerPrefs.GetInt("SELECTED_TRAIN") != 4){
			
			if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 1)
				_train1BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 3)
				_train3BUY.sprite = _trainSELECT;
			else if(PlayerPrefs.GetInt("SELECTED_TRAIN") == 2)
				_train2BUY.sprite = _trainSELECT;

			_train4BUY.sprite = _trainSELECTED;
			PlayerPrefs.SetInt("SELECTED_TRAIN", 4);

		}

		else if(PlayerPrefs.GetInt("TOTAL_COIN") < _train4Price && PlayerPrefs.GetInt("TRAIN4") == 0) {

			_storepanel.SetActive (true);
			_garagePanel.SetActive (false);
            _allTrain.SetActive(false);

			 _uiController.StoreTweenPlayForward ();

			Debug.Log ("Insufficient Coins");

		}

	}

	/// <summary>
	/// Grants train 2 without spending coins when FIVE_VIDEO is exactly 5; any other count,
	/// including above 5, does nothing. It does not check whether train 2 is already owned, and it
	/// does not select the train.
	/// </summary>
	public void WatchFiveVideoUnlock2ndTrain()
	{
		if (PlayerPrefs.GetInt ("FIVE_VIDEO") == 5) {
			Debug.Log ("Train 2 First Time Buy");
			PlayerPrefs.SetInt ("TRAIN2", 1);
			_train2BUY.sprite = _trainSELECT;
			_train2CashImg.SetActive (false);

            if (PlayerPrefs.GetInt("TRAIN2") == 1 && PlayerPrefs.GetInt("TRAIN3") == 1 && PlayerPrefs.GetInt("TRAIN4") == 1)
            {
                _unlockAlltrainButton.SetActive(false);
            }
    
			// Reached only after a successful grant.
			_uiController.GarageWatchFiveVideoButton ();

		}
	}


}
