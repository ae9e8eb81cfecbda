using UnityEngine;

public class FailPointSound : MonoBehaviour {

    AudioSource _audioSource;

	// Use this for initialization
	void Start () {

        _audioSource = GetComponent<AudioSource>();

    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Only starts the clip when it is not already playing, so repeated calls never restart it.
    /// </summary>
    public void FailedSound()
    {
        if (PlayerPrefs.GetString("SOUND").Contains("ON") && !_audioSource.isPlaying)
        {
            _audioSource.Play();
        }
    }

}
