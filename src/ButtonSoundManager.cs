using UnityEngine;

/// <summary>
/// Plays the button click on its AudioSource while SOUND is on. Every scene that has buttons holds
/// one, reached through the static set in Awake.
/// </summary>
public class ButtonSoundManager : MonoBehaviour
{
    public static ButtonSoundManager _buttonSoundMannager;

    AudioSource _audioSource;

    void Awake()
    {
        _buttonSoundMannager = this;
        _audioSource = GetComponent<AudioSource>();
    }

    public void ButtonPlaySound()
    {
        if (PlayerPrefs.GetString("SOUND").Contains("ON"))
        {
            _audioSource.Play();
        }
    }
}
