/*
 * Title-screen settings panel for the music and sound toggles, data clearing and a few service
 * buttons. open() dims the title screen, disables its play and cog buttons and sets Time.timeScale
 * to 0; close() undoes all three. Update plays the open animation and handles each toggle: it
 * changes the SoundManager flag, refreshes the on/off pair and saves the choice to PlayerPrefs
 * right away. ClearData hides this panel while its dialog is up and calls updateButtons when it is
 * done.
 */
using UnityEngine;

public class Settings : MonoBehaviour {
    public SimpleButton musicOnButton;
    public SimpleButton musicOffButton;
    public SimpleButton sfxOnButton;
    public SimpleButton sfxOffButton;
    public SimpleButton restoreButton;
    public SimpleButton googlePlusButton;
    public SimpleButton ralnozoButton;

    public SimpleButton clearDataButton;
    public SimpleButton closeButton;
    public ClearData clearData;

    public TitleScreen titleScreen;

    private int openTimer;

    void Start() {
        updateButtons();
        googlePlusButton.gameObject.SetActive(false);
        restoreButton.gameObject.SetActive(false);
    }

    public void updateButtons() {
        // Each setting has two buttons with exactly one active. The On button shows while the flag
        // is 1, so pressing it turns the setting off.
        if (SoundManager.instance.musicEnabled == 1) {
            musicOnButton.gameObject.SetActive(true);
            musicOffButton.gameObject.SetActive(false);
        } else {
            musicOnButton.gameObject.SetActive(false);
            musicOffButton.gameObject.SetActive(true);
        }

        if (SoundManager.instance.sfxEnabled == 1) {
            sfxOnButton.gameObject.SetActive(true);
            sfxOffButton.gameObject.SetActive(false);
        } else {
            sfxOnButton.gameObject.SetActive(false);
            sfxOffButton.gameObject.SetActive(true);
        }
    }

    void Update() {
        if (openTimer > 0) {
            openTimer++;

            Vector3 scale = transform.localScale;

            // Update runs every rendered frame regardless of Time.timeScale, so this animation
            // still plays after open() sets the scale to 0. It steps 1.08 … 1.0, stopping at
            // openTimer 6.
            scale.x = 1 + (6 - openTimer) / 50f;
            scale.y = 1 + (6 - openTimer) / 50f;

            if (scale.x <= 1) {
                openTimer = 0;
                scale.x = 1;
                scale.y = 1;
            }

            transform.localScale = scale;
        }

        if (closeButton.isPressed()) {
            close();
        }

        if (musicOnButton.isPressed()) {
            // Music fades out before the flag is cleared. Turning it back on restarts the title
            // track.
            SoundManager.instance.fadeOutMusic();
            SoundManager.instance.musicEnabled = 0;
            updateButtons();
            PlayerPrefs.SetInt("music enabled", 0);
            PlayerPrefs.Save();
        }

        if (musicOffButton.isPressed()) {
            SoundManager.instance.musicEnabled = 1;
            updateButtons();
            PlayerPrefs.SetInt("music enabled", 1);
            PlayerPrefs.Save();
            SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip, 0.95f);
        }

        // The sound-effect toggles change only the flag and the saved value; nothing already
        // playing is stopped here.
        if (sfxOnButton.isPressed()) {
            SoundManager.instance.sfxEnabled = 0;
            updateButtons();
            PlayerPrefs.SetInt("sfx enabled", 0);
            PlayerPrefs.Save();
        }

        if (sfxOffButton.isPressed()) {
            SoundManager.instance.sfxEnabled = 1;
            updateButtons();
            PlayerPrefs.SetInt("sfx enabled", 1);
            PlayerPrefs.Save();
        }

        if (ralnozoButton.isPressed()) {
            CrossPromotion.instance.OpenMoreRalnozo();
        }

        if (restoreButton.isPressed()) {
            GameServices.RestoreInApp();
        }

        if (clearDataButton.isPressed()) {
            clearData.open();
        }

        if (googlePlusButton.isPressed()) {
            if (GameServices.IsPlayerSignedIn()) {
                GameServices.ForceSignOut();
            } else {
                GameServices.ForceSignIn();
            }
        }
    }

    public void open() {
        if (openTimer == 0) {
            openTimer = 1;

            gameObject.SetActive(true);
            titleScreen.darkenBackground.SetActive(true);
            titleScreen.playButton.setClickable(false);
            titleScreen.cog.setClickable(false);

            Vector3 scale = transform.localScale;
            scale.x = 1.1f;
            scale.y = 1.1f;
            transform.localScale = scale;

            // Stops scaled time and FixedUpdate while the panel is open; close() sets the scale
            // back to 1.
            Time.timeScale = 0.0f;

            GameServices.TrackScreenView("Settings");
        }
    }

    public void close() {
        titleScreen.playButton.setClickable(true);
        titleScreen.cog.setClickable(true);
        titleScreen.darkenBackground.SetActive(false);
        gameObject.SetActive(false);
        Time.timeScale = 1.0f;
    }

    public bool isOpen() {
        return gameObject.activeInHierarchy;
    }

    /// <summary>
    /// Applies to every button here except the sign-in toggle.
    /// </summary>
    public void setButtonsClickable(bool clickable) {
        musicOnButton.setClickable(clickable);
        sfxOnButton.setClickable(clickable);
        musicOffButton.setClickable(clickable);
        sfxOffButton.setClickable(clickable);
        restoreButton.setClickable(clickable);
        clearDataButton.setClickable(clickable);
        closeButton.setClickable(clickable);
        ralnozoButton.setClickable(clickable);
    }
}
