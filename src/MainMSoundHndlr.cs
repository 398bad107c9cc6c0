/*
 * Plays menu click and error sounds and applies the saved sound and music switches. A true
 * argument means off for both setters: SoundsOn(true) mutes, MusicOn(true) disables the music
 * child. Start passes the stored flags in that form, so the saved state is applied again.
 */
using UnityEngine;

public class MainMSoundHndlr : MonoBehaviour
{
    public static MainMSoundHndlr SoundSingleton;
    public AudioClip ClickSound;
    public AudioClip ErrorSound;

    AudioSource speaker;
    GameObject MusicGO;
    // Use this for initialization
    void Start()
    {
        SoundSingleton = this;
        AudioListener.volume = 1;
        speaker = GetComponent<AudioSource>();
        // The music is the first child object, so the hierarchy must keep it at index 0.
        MusicGO = transform.GetChild(0).gameObject;
        SoundsOn(StaticValues.AudioOff);
        MusicOn(!StaticValues.MusicOn);
    }

    public void PlayClickSound()
    {
        speaker.PlayOneShot(ClickSound);

    }
    public void PlayErrorSound()
    {
        speaker.PlayOneShot(ErrorSound);

    }

    public void SoundsOn(bool state)
    {
        speaker.mute = state;
        StaticValues.AudioOff = state;
    }
    public void MusicOn(bool state)
    {
        MusicGO.SetActive(!state);
        StaticValues.MusicOn = !state;
    }
}
