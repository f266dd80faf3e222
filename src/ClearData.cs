/*
 * Confirmation dialog for wiping saved progress, shown in place of the settings panel. A yes press
 * deletes every PlayerPrefs key except the ads-removed flag, reloads the sound settings, restarts
 * the title music, refreshes the settings buttons and switches back to the settings panel.
 */
using UnityEngine;

public class ClearData : MonoBehaviour {
    public SimpleButton yesButton;
    public SimpleButton noButton;
    public GameObject overlay;
    public Settings settings;

    void Start() {
    }

    public void open() {
        gameObject.SetActive(true);
        settings.gameObject.SetActive(false);
    }

    public void close() {
        settings.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void Update() {
        if (noButton.isPressed()) {
            close();
        }

        if (yesButton.isPressed()) {
            clearSaveData();

            // The keys were just deleted, so music and sound effects both fall back to 1
            // (enabled).
            if (!PlayerPrefs.HasKey("music enabled")) {
                SoundManager.instance.musicEnabled = 1;
            } else {
                SoundManager.instance.musicEnabled = PlayerPrefs.GetInt("music enabled");
            }

            if (!PlayerPrefs.HasKey("sfx enabled")) {
                SoundManager.instance.sfxEnabled = 1;
            } else {
                SoundManager.instance.sfxEnabled = PlayerPrefs.GetInt("sfx enabled");
            }

            SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip, 0.95f);

            settings.updateButtons();

            SoundManager.instance.playSound(SoundManager.instance.switchAudioClip, 1.0f);
            close();
        }
    }

    public void clearSaveData() {
        // The flag is read before DeleteAll so that a value of "true" can be written back; any
        // other value, including a missing key, is not kept.
        string removedAds = PlayerPrefs.GetString("AdsRemoved");
        PlayerPrefs.DeleteAll();
        if (removedAds == "true") {
            PlayerPrefs.SetString("AdsRemoved", "true");
            PlayerPrefs.Save();
        }
    }
}
