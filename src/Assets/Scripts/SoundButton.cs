/*
 * Drives one audio control, picked by Name: "music", "sound" or anything else for main. Start sets
 * the slider from that channel's stored volume. Update redraws the icon every frame from the audio
 * manager's mute state, and a muted channel shows soundOnSprite. The click and slider handlers
 * forward changes to AudioManagerScript.Instance, which must exist before any of these methods
 * run.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour
{
    public Image soundButtonImage;
    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Slider volumeSlider;
    /// <summary>
    /// Compared case-sensitively, so any other text, including null, falls through to main.
    /// </summary>
    public string Name;

    void Start()
    {
        // Always uses the music mute state whatever Name is, but Update replaces it on the first
        // frame.
        soundButtonImage.sprite = AudioManagerScript.Instance.musicSource.mute ? soundOnSprite : soundOffSprite;

        if(Name == "music") {
            volumeSlider.value = AudioManagerScript.Instance.GetMusicVolume();
        } else if(Name == "sound") {
            volumeSlider.value = AudioManagerScript.Instance.GetSoundVolume();
        } else {
            volumeSlider.value = AudioManagerScript.Instance.GetMainVolume();
        }
    }

    void Update()
    {
        if(Name == "music") {
            // Music or sound counts as muted when its own source or the main mute is set.
            soundButtonImage.sprite = (AudioManagerScript.Instance.musicSource.mute || AudioManagerScript.Instance.GetMainMute()) ? soundOnSprite : soundOffSprite;
        } else if(Name == "sound") {
            soundButtonImage.sprite = (AudioManagerScript.Instance.soundSource.mute || AudioManagerScript.Instance.GetMainMute()) ? soundOnSprite : soundOffSprite;
        } else {
            soundButtonImage.sprite = AudioManagerScript.Instance.GetMainMute() ? soundOnSprite : soundOffSprite;
        }
    }

    public void OnButtonClickMusic()
    {
        AudioManagerScript.Instance.ToggleMusicMute();
    }

    public void OnButtonClickSound()
    {
        AudioManagerScript.Instance.ToggleSoundMute();
    }

    // Call from MainVolumeButton to toggle both music and SFX
    public void OnButtonClickMain()
    {
        AudioManagerScript.Instance.ToggleMainMute();
    }

    // Called from SliderMusicVolume's OnValueChanged
    public void SetMusicVolumeFromSlider()
    {
        // Sends whatever the slider holds, so a slider with Name set to another channel still
        // changes music volume here.
        AudioManagerScript.Instance.SetMusicVolume(volumeSlider.value);
    }

    // Called from SliderSFXVolume's OnValueChanged
    public void SetSoundVolumeFromSlider()
    {
        AudioManagerScript.Instance.SetSoundVolume(volumeSlider.value);
    }

    // Called from MainVolumeSlider's OnValueChanged
    public void SetMainVolumeFromSlider()
    {
        AudioManagerScript.Instance.SetMainVolume(volumeSlider.value);
    }
}
