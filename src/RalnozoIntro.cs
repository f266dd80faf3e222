/*
 * Plays the startup splash as a 115-frame sprite animation, then fades to the title screen. Start
 * sets the frame rate to 60, loads the frames from Resources and starts the services:
 * GameCenterSingleton initialisation, fetching in-app products and analytics. FixedUpdate advances
 * one frame every two steps and plays three sound cues. It then holds the last frame and begins
 * the transition 39 steps after the hold starts.
 */
using UnityEngine;

public class RalnozoIntro : MonoBehaviour {
    public TransitionController transition;

    private int timer;
    private int pauseTimer;

    private Sprite[] sprites = new Sprite[115];

    void Start() {
        Application.targetFrameRate = 60;
        string zeros;

        for (int i = 0; i < 115; i++) {
            zeros = string.Empty;

            // Frames below 10 get one leading zero, so 5 becomes 05 and 12 stays 12.
            if (i < 10) {
                zeros = "0";
            }

            sprites[i] = Resources.Load("ralnozo_intro/ralnozo_intro_" + zeros + i, typeof(Sprite)) as Sprite;
        }

        if (GameCenterSingleton.Instance != null) {
            GameCenterSingleton.Instance.Initialize();
        }
        string[] productIds = new string[] {
            "com.ralnozo.sillysausage.removeads",
            "com.ralnozo.sillysausage.buygems1",
            "com.ralnozo.sillysausage.buygems2",
            "com.ralnozo.sillysausage.buygems3"
        };
        GameServices.FetchInAppProducts(productIds);
        GameServices.StartGoogleAnalytics("UA-XXXXXXX-X");
    }

    void FixedUpdate() {
        GlobalSettings.computeCameraSettings();
        SpriteRenderer sr = GetComponent<Renderer>() as SpriteRenderer;
        int index = timer / 2;

        // Each frame is shown for two steps, so the timer % 2 test plays each cue only once. For
        // example, frame 62 sounds at timer 124 only.
        if (index == 62 && timer % 2 == 0) {
            SoundManager.instance.playSound(SoundManager.instance.dogStretchAudioClip, 0.1f);
        }

        if (index == 91 && timer % 2 == 0) {
            SoundManager.instance.playSound(SoundManager.instance.grabAudioClip, 0.3f);
        }

        if (index == 96 && timer % 2 == 0) {
            SoundManager.instance.playSound(SoundManager.instance.ralnozoSoundAudioClip);
        }

        // The index passes 114 at timer 230. pauseTimer then counts up from there, and because it
        // keeps growing past 40, the transition starts only once.
        if (index > 114) {
            index = 114;

            if (pauseTimer == 0) {
                pauseTimer = 1;
            }
        }

        sr.sprite = sprites[index];

        timer++;

        if (pauseTimer > 0) {
            pauseTimer++;

            if (pauseTimer == 40) {
                transition.updateScale();
                TransitionController.useDog = false;
                transition.fadeIn("TitleScreen", false, 0.2f);
            }
        }

        if (Input.GetMouseButtonDown(0)) {
            Application.ExternalCall("openExternalURL", "http://www.ralnozo.example");
        }
    }
}
