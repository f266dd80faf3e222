/*
 * Pause panel that slides in from off-screen left and leaves past the right edge, coordinated with
 * the dog panel in GameController.instance.ui. open() toggles: after dismissing any open
 * checkpoint or level-select popup, it either starts the slide-in and opens the dog, or starts
 * closing. Update moves the panel according to openTimer or closeTimer and handles the continue,
 * restart and exit presses.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
    public SimpleButton continueButton;
    public SimpleButton restartButton;
    public SimpleButton exitButton;

    private int openTimer;
    private int closeTimer;
    public bool isOpen;
    private SpriteRenderer sr;

    void Start() {
        // Parks the panel 500 left of the camera's left edge, found as the zoom size times the
        // screen ratio.
        float left = -GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;
        transform.localPosition = new Vector3(left - 500, transform.localPosition.y, transform.localPosition.z);
        gameObject.SetActive(false);
    }

    public void open() {
        if (GameController.instance.ui.checkpoint.isOpen()) {
            GameController.instance.ui.checkpoint.close();
        }

        GameController.instance.ui.levelSelect.deactivate();

        if (!isOpen) {
            // The panel does not open while the dog panel is already open, even though the popups
            // above have been dismissed.
            if (GameController.instance.ui.uiDog.isOpen) {
                return;
            }
            gameObject.SetActive(true);
            isOpen = true;
            openTimer = 1;
            closeTimer = 0;
            float left = -GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;
            transform.localPosition = new Vector3(left - 500, transform.localPosition.y, transform.localPosition.z);
            GameController.instance.ui.uiDog.open();
            if (GameController.instance.transition.gameObject.activeInHierarchy) {
                GameController.instance.transition.remove();
            }
        } else {
            close();
            GameController.instance.ui.uiDog.close();
        }
    }

    public void close(bool closeDog = true) {
        // closeTimer keeps a slide-out already in progress from restarting. Clearing openTimer
        // stops any slide-in, so the two motions never run together.
        if (closeTimer == 0) {
            closeTimer = 1;
            openTimer = 0;
            if (closeDog && GameController.instance.ui.uiDog.isOpen) {
                GameController.instance.ui.uiDog.close();
            }
        }
    }

    void Update() {
        if (continueButton.isPressed()) {
            close();
        }

        if (restartButton.isPressed()) {
            // Restart does not open level select itself; it sets
            // GameController.instance.openLevelSelectTimer to 1 and closes.
            GameController.instance.openLevelSelectTimer = 1;
            close();
        }

        if (exitButton.isPressed()) {
            // close(false) leaves the dog panel open while the title-screen transition starts.
            close(false);
            TransitionController.useDog = false;
            GameController.instance.transition.fadeIn("TitleScreen", false);
        }

        if (openTimer > 0) {
            openTimer++;

            // The panel moves 30 per frame until x reaches -200, then eases toward 6 at one 6.5th
            // of the remaining distance, with a minimum step of 0.5. At x -100 the step is 106 /
            // 6.5 ≈ 16.3. The panel snaps to 0 once it passes 0.
            if (transform.localPosition.x < -200) {
                transform.Translate(new Vector2(30, 0));
            } else {
                float vel = -(transform.localPosition.x - 6) / 6.5f;
                if (vel < 0.5f) {
                    vel = 0.5f;
                }
                transform.Translate(new Vector2(vel, 0));
            }

            if (transform.localPosition.x > 0) {
                transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
                openTimer = 0;
                isOpen = true;
            }
        }

        if (closeTimer > 0) {
            isOpen = false;
            closeTimer++;

            transform.Translate(new Vector2(30, 0));

            float right = GlobalSettings.cameraZoomNormalSize * GlobalSettings.screenRatio;

            // The slide-out ends once the panel is 120 past the right edge, where it is
            // deactivated.
            if (transform.localPosition.x > right + 120) {
                closeTimer = 0;
                isOpen = false;
                gameObject.SetActive(false);
            }
        }
    }
}
