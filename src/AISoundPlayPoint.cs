using UnityEngine;

public class AISoundPlayPoint : MonoBehaviour {

	AudioSource _audioSource;

	// Use this for initialization
	void Start () {
		_audioSource = GetComponent<AudioSource> ();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Fires once: the first ai_engine contact disables this collider, even when sound is off.
	/// </summary>
	private void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag == "ai_engine") {
			GetComponent<Collider> ().enabled = false;
			if (PlayerPrefs.GetString ("SOUND").Contains ("ON")) {
				_audioSource.Play ();
			}
		}
	}
}
