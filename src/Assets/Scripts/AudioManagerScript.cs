/*
 * Keeps one persistent audio object across scene loads that plays background music and the coin
 * sound, and stores the music, sound and main volumes and the mute flags in PlayerPrefs. Awake
 * keeps only the first instance, seeds PlayerPrefs on first run and picks the track for the
 * current scene. Unity then calls OnEnable, whose LoadSettings reads the stored values back into
 * the fields and both sources. Each setter or toggle updates its field, combines it with the main
 * volume or main mute before applying it to its AudioSource, and writes the new value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManagerScript : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; other scripts reach the manager through it.
    /// </summary>
    public static AudioManagerScript Instance;
    public AudioSource musicSource, soundSource;
    public AudioClip mainMenuMusic, gameplayMusic, coinSound;

    /// <summary>
    /// These field defaults double as the first-run values that SetDefaultSettings writes.
    /// </summary>
    private float musicVolume = 1, soundVolume = 1, mainVolume = 1;
    private bool isMusicMuted;
    private bool isSoundMuted;
    private bool isMainMuted;

    void Awake() {
        // A second copy, such as one placed in a scene loaded later, destroys itself and returns
        // before touching settings or music.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
            return;
        }


        // MusicMuted serves as the marker that defaults were ever saved.
        if (!PlayerPrefs.HasKey("MusicMuted")) {
            SetDefaultSettings();
        }

        if (Equals(SceneManager.GetActiveScene(), SceneManager.GetSceneByName("Main Menu"))) {
            PlayMainMenuMusic();
        } else {
            PlayGameplayMusic();
        }
        

    }

    public float GetMusicVolume() {
        return PlayerPrefs.GetFloat("MusicVolume", 1f);
    }

    public float GetSoundVolume() {
        return PlayerPrefs.GetFloat("SoundVolume", 1f);
    }


    public float GetMainVolume() {
        return PlayerPrefs.GetFloat("MainVolume", 1f);
    }

    public bool GetMainMute() {
        return isMainMuted;
    }

    public void SetMusicVolume(float volume) {

        musicVolume = volume;

        // The effective level is the product with the main volume: music 0.5 and main 0.8 give
        // 0.4.
        musicSource.volume = musicVolume * mainVolume;
        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        PlayerPrefs.Save();

    }

    public void SetSoundVolume(float volume) {

        soundVolume = volume;
        soundSource.volume = soundVolume * mainVolume;
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        PlayerPrefs.Save();

    }

    public void SetMainVolume(float volume) {
        mainVolume = volume;
        soundSource.volume = soundVolume * mainVolume;
        musicSource.volume = musicVolume * mainVolume;
        PlayerPrefs.SetFloat("MainVolume", mainVolume);
        PlayerPrefs.Save();
    }

    public void ToggleMusicMute()
    {
        isMusicMuted = !isMusicMuted;
        // A source stays muted while either its own flag or the main flag is set.
        musicSource.mute = isMusicMuted || isMainMuted;
        PlayerPrefs.SetInt("MusicMuted", isMusicMuted ? 1: 0);
        PlayerPrefs.Save();
    }

    public void ToggleSoundMute() {
        isSoundMuted = !isSoundMuted;
        soundSource.mute = isSoundMuted || isMainMuted;
        PlayerPrefs.SetInt("SoundMuted", isSoundMuted ? 1 : 0);
    }

    public void ToggleMainMute() {
        isMainMuted = !isMainMuted;
        musicSource.mute = isMusicMuted || isMainMuted;
        soundSource.mute = isSoundMuted || isMainMuted;

        PlayerPrefs.SetInt("MainMuted", isMainMuted ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void PlayMainMenuMusic() {
        // Reassigning only on a change keeps a track that is already playing from restarting when
        // a scene asks for it again.
        if (musicSource.clip != mainMenuMusic) {
            musicSource.clip = mainMenuMusic;
            musicSource.Play();
        }
    }

    public void PlayGameplayMusic() {
        if (musicSource.clip != gameplayMusic) {
            musicSource.clip = gameplayMusic;
            musicSource.Play();
        }
    }

    public void playCoinSound() {
        // The coin sound shares soundSource, so it replaces whatever clip that source held; pitch
        // varies from 0.8 to 1.2 on each play.
        soundSource.clip = coinSound;
        soundSource.pitch = Random.Range(0.8f, 1.2f);
        soundSource.Play();
    }

    void OnEnable() {
        LoadSettings();
    }

    void SetDefaultSettings() {

        PlayerPrefs.SetInt("MusicMuted", isMusicMuted ? 1 : 0);
        PlayerPrefs.SetInt("SoundMuted", isSoundMuted ? 1 : 0);
        PlayerPrefs.SetInt("MainMuted", isMainMuted ? 1 : 0);

        PlayerPrefs.SetFloat("MusicVolume", musicVolume);
        PlayerPrefs.SetFloat("SoundVolume", soundVolume);
        PlayerPrefs.SetFloat("MainVolume", mainVolume);

    }

    void LoadSettings() {
        isMusicMuted = PlayerPrefs.GetInt("MusicMuted", 0) == 1;
        isSoundMuted = PlayerPrefs.GetInt("SoundMuted", 0) == 1;
        isMainMuted = PlayerPrefs.GetInt("MainMuted", 0) == 1;

        musicVolume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1f);
        mainVolume = PlayerPrefs.GetFloat("MainVolume", 1f);

        

        // Apply the settings
        musicSource.mute = isMusicMuted || isMainMuted;
        soundSource.mute = isSoundMuted || isMainMuted;
        musicSource.volume = musicVolume * mainVolume;
        soundSource.volume = soundVolume * mainVolume;
    }
}
