/*
 * Plays the train's engine sound using a clip chosen from the rigidbody's speed, gated by the
 * SOUND preference. Each physics step reads the speed and, through SoundSelection, picks one of
 * five clips in bands 4 units wide; below 1, the AudioSource component is switched off.
 */
using UnityEngine;
using ZenFulcrum.Track;
using UnityEngine.UI;

public class MyTrainSound : MonoBehaviour {

	AudioSource _audiosource;

	public AudioClip _audioClip4;
	public AudioClip _audioClip8;
	public AudioClip _audioClip12;
	public AudioClip _audioClip16;
	public AudioClip _audioClip20;

	Rigidbody _rigidbody;

	float MaxSpeed;

	float _magnitude;

	[SerializeField][Range(0,1)]
	public float _volSpeed;



	// Use this for initialization
	void Start () {

		_audiosource = GetComponent<AudioSource> ();

		_rigidbody = GetComponent<Rigidbody> ();

		_magnitude = _rigidbody.velocity.magnitude;

		MaxSpeed = 20f;

		if (PlayerPrefs.GetString ("SOUND").Contains ("ON")) {

			_audiosource.Play ();
		}

		if (PlayerPrefs.GetString ("SOUND").Contains ("OFF")) {
			_audiosource.Pause ();
		}



	}

	void FixedUpdate () {

		_magnitude = _rigidbody.velocity.magnitude;

		// The preference is read again on every step, so toggling SOUND takes effect without a
		// restart; a value containing neither ON nor OFF changes nothing.
		if (PlayerPrefs.GetString ("SOUND").Contains ("ON")) {

			if (!_audiosource.isPlaying) {

				_audiosource.Play ();

			}

			// Below speed 1 the source is disabled, and only the next band (1 to under 4) enables
			// it again. Example: speed 9.5 falls in 8 to under 12 and selects clip 3,
			// _audioClip12. Speeds above 20 match no band and keep the current clip.
			if (_magnitude >= 0 && _magnitude < 1) {

				_audiosource.enabled = false;

			} 
			else if (_magnitude >= 1 && _magnitude < 4) {

				_audiosource.enabled = true;

				SoundSelection (1);

			} 
			else if (_magnitude >= 4 && _magnitude < 8) {

				SoundSelection (2);

			} 
			else if (_magnitude >= 8 && _magnitude < 12) {

				SoundSelection (3);

			} 
			else if (_magnitude >= 12 && _magnitude < 16) {

				SoundSelection (4);

			} 
			else if (_magnitude >= 16 && _magnitude <= 20) {

				SoundSelection (5);

			}

		} else if (PlayerPrefs.GetString ("SOUND").Contains ("OFF")) {

			if (_audiosource.isPlaying) {

				_audiosource.Pause ();

			}
				
		}

	}

	public void IsSoundOff(){
	
	}

	/// <summary>
	/// Values outside 1 to 5 leave the clip unchanged.
	/// </summary>
	public void SoundSelection(int SelectedClip)
	{
		switch (SelectedClip) {

		case 1:
			_audiosource.clip = _audioClip4;
			break;
		case 2:
			_audiosource.clip = _audioClip8;
			break;
		case 3:
			_audiosource.clip = _audioClip12;
			break;
		case 4:
			_audiosource.clip = _audioClip16;
			break;
		case 5:
			_audiosource.clip = _audioClip20;
			break;
		}
	}

}
