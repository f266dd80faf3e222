/*
 * Keeps two AudioSources made in Awake, one looping the music and one for effects. playSound and
 * playMusic do nothing unless the matching flag is 1, and fadeOutMusic hands the music to Update,
 * which lowers and then stops it. Awake must run before any other call, since the sources are made
 * there.
 */
using UnityEngine;

/// <summary>
/// Plays the game's music and sound effects. A missing "music enabled" or "sfx enabled" key counts
/// as 1, as ClearData reads them.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager instance;

    /// <summary>
    /// Read once in Awake, so a later change affects only the next playSound or playMusic call, not
    /// music already playing.
    /// </summary>
    public int musicEnabled;
    public int sfxEnabled;

    public AudioClip dogStretchAudioClip;
    public AudioClip grabAudioClip;
    public AudioClip ralnozoSoundAudioClip;
    public AudioClip musicTitleAudioClip;
    public AudioClip switchAudioClip;
    public AudioClip menuOpenAudioClip;
    public AudioClip knifeHitAudioClip;
    public AudioClip flipTileAudioClip;
    public AudioClip finishAudioClip;
    public AudioClip gemsSpendAudioClip;

    private AudioSource music;
    private AudioSource sfx;
    private bool fadingOut;

    void Awake() {
        instance = this;
        musicEnabled = PlayerPrefs.GetInt("music enabled", 1);
        sfxEnabled = PlayerPrefs.GetInt("sfx enabled", 1);
        music = gameObject.AddComponent<AudioSource>();
        sfx = gameObject.AddComponent<AudioSource>();
    }

    void Update() {
        // Lowers the music a step a frame, then stops it.
        if (fadingOut) {
            // At 0.05 a frame, music started at volume 0.95 fades out in about 19 frames.
            music.volume -= 0.05f;
            if (music.volume <= 0) {
                fadingOut = false;
                music.Stop();
            }
        }
    }

    public void playSound(AudioClip clip, float volume = 1) {
        if (sfxEnabled == 1) {
            sfx.PlayOneShot(clip, volume);
        }
    }

    public void playMusic(AudioClip clip, float volume) {
        if (musicEnabled == 1) {
            fadingOut = false;
            music.clip = clip;
            music.volume = volume;
            music.loop = true;
            music.Play();
        }
    }

    public void fadeOutMusic() {
        // With nothing playing, no fade starts, so Update never calls Stop on a silent source.
        fadingOut = music.isPlaying;
    }
}
