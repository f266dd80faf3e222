/*
 * Plays the end-of-game sequence as two frame-by-frame sprite animations loaded from Resources,
 * then shows the percentage of gems collected. Start loads both frame sets, computes the
 * percentage, fades the music and reports the single-life achievement if that mode was on.
 * FixedUpdate waits 49 steps and then plays the first part with two sound cues. When a fade
 * counter passes 1 it switches to the second part, which pauses once. From runningTimer 119 onward
 * a tap returns to the title screen.
 */
using UnityEngine;

public class Ending : MonoBehaviour {
    public TransitionController transition;
    public SimpleButton tap;
    public GameObject percentageContainer;
    public TextComponent percent;

    private const int nImages1 = 94;
    private const int nImages2 = 59;

    private float fadingOpacity;
    private int runningTimer;
    private int pauseTimer;

    private bool firstPart = true;

    private Sprite[] firstPartSprites = new Sprite[nImages1];
    private Sprite[] secondPartSprites = new Sprite[nImages2];

    private int startTimer = 1;
    private float percentGems;

    void Start() {
        string zeros;

        // Pads the frame number to four digits: frame 7 loads ending/ending0007 and frame 42 loads
        // ending/ending0042.
        for (int i = 1; i <= nImages1; i++) {
            zeros = "00";

            if (i < 10) {
                zeros = "000";
            } else if (i >= 100) {
                zeros = "0";
            }

            firstPartSprites[i - 1] = Resources.Load("ending/ending" + zeros + i, typeof(Sprite)) as Sprite;
        }

        for (int i = 1; i <= nImages2; i++) {
            zeros = "00";

            if (i < 10) {
                zeros = "000";
            }

            secondPartSprites[i - 1] = Resources.Load("ending2/ending2" + zeros + i, typeof(Sprite)) as Sprite;
        }

        // Percentage of totalGemsCollected measured against 586: 293 gives 50, and any total above
        // 586 is capped at 100.
        percentGems = (float) GameController.totalGemsCollected / 586 * 100;

        if (percentGems > 100) {
            percentGems = 100;
        }

        Debug.Log("GEMS COLLECTED: " + percentGems + "%");

        SoundManager.instance.fadeOutMusic();

        if (GameController.instance.singleLifeCompleteIsOn == 1) {
            Debug.Log("REPORT ACHIEVEMENT: SINGLE LIFE COMPLETION");
            Achievements.report(Achievements.ACHIEVEMENTS.SINGLE_LIFE_COMPLETION);
            // Clears the saved flag in PlayerPrefs once the achievement has been reported.
            PlayerPrefs.SetInt("singleLifeCompleteIsOn", 0);
            PlayerPrefs.Save();
        }

        GameServices.TrackScreenView("Ending");
    }

    void FixedUpdate() {
        if (startTimer > 0) {
            startTimer++;
            if (startTimer == 50) {
                startTimer = 0;
                runningTimer = 1;
            }
        }

        if (firstPart) {
            if (runningTimer > 0) {
                SpriteRenderer sr = GetComponent<Renderer>() as SpriteRenderer;
                // Each frame lasts two physics steps, so runningTimer 10 shows frame 5. Once the
                // timer outruns the animation, the index is held on the last frame, 93.
                int index = runningTimer / 2;

                if (index >= nImages1 - 1) {
                    index = nImages1 - 1;
                }

                sr.sprite = firstPartSprites[index];

                runningTimer++;

                // After step 240 the first part stays on its last frame while fadingOpacity climbs
                // by 0.2 per step. Once it passes 1, the second part starts from runningTimer 1.
                if (runningTimer > 240) {
                    fadingOpacity += 0.2f;
                    if (fadingOpacity > 1) {
                        fadingOpacity = 1;
                        firstPart = false;
                        runningTimer = 1;
                    }
                }

                if (runningTimer == 75) {
                    SoundManager.instance.playSound(SoundManager.instance.knifeHitAudioClip, 1.0f);
                }
                if (runningTimer == 180) {
                    SoundManager.instance.playSound(SoundManager.instance.flipTileAudioClip, 1.0f);
                }
            }
        } else {
            if (pauseTimer > 0) {
                pauseTimer++;
                if (pauseTimer == 30) {
                    pauseTimer = 0;
                }
            }
            if (runningTimer > 0) {
                SpriteRenderer sr = GetComponent<Renderer>() as SpriteRenderer;
                int index = runningTimer / 2;

                if (index >= nImages2 - 1) {
                    index = nImages2 - 1;
                }

                sr.sprite = secondPartSprites[index];

                // While pauseTimer runs, runningTimer is frozen at 48, so frame 24 stays on screen
                // for 29 steps. In the step where pauseTimer wraps to 0, runningTimer moves on to
                // 49, which keeps the pause from starting again.
                if (pauseTimer == 0) {
                    runningTimer++;
                }

                if (runningTimer == 48 && pauseTimer == 0) {
                    pauseTimer = 1;
                }
            }

            // A tap counts only after runningTimer 118, just before the percentage appears at 120.
            if (tap.isDown() && runningTimer > 118) {
                TransitionController.useDog = false;
                transition.fadeIn("TitleScreen", false);
            }

            if (runningTimer == 8) {
                SoundManager.instance.playSound(SoundManager.instance.finishAudioClip, 1.0f);
            }

            if (runningTimer == 118) {
                SoundManager.instance.playSound(SoundManager.instance.gemsSpendAudioClip, 1.0f);
            }

            // runningTimer holds 120 for a single step, so the percentage is shown and the
            // achievement reported once. The percentage is truncated, so 49.9 shows as 49.
            if (runningTimer == 120) {
                percentageContainer.SetActive(true);
                percent.setValue((int)percentGems);

                Debug.Log("REPORT ACHIEVEMENT: GAME COMPLETED");
                Achievements.report(Achievements.ACHIEVEMENTS.COMPLETE_THE_GAME);
            }
        }
    }
}
