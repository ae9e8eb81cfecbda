/*
 * Plays the attached announcement once at Start when SOUND contains ON; AnnoucementSoundPause
 * pauses it, but only while sound is on.
 */
using UnityEngine;

public class StationAnnoucementSound : MonoBehaviour {

	AudioSource _audioSource;

	// Use this for initialization
	void Start () {

		_audioSource = GetComponent<AudioSource> ();

		AnnoucementSound ();
	}

	// Update is called once per frame
	void Update () {

	}

	public void AnnoucementSound(){
		if (PlayerPrefs.GetString ("SOUND").Contains ("ON")) {
			_audioSource.Play ();	
		}
	}

	public void AnnoucementSoundPause(){
		if (PlayerPrefs.GetString ("SOUND").Contains ("ON")) {

			if (_audioSource.isPlaying) {

				_audioSource.Pause ();	

			}
		}
	}

}
