/*
 * Shows a popup that lets the player unlock the current level's dog-house checkpoint by spending
 * gems. open() prices the unlock from the level's parameters, lays out the pay button and price
 * label, and starts a short shrink-in that Update plays out frame by frame. Update also polls the
 * close, pay and watch-ad buttons every frame. Paying deducts from the shared GameController gem
 * total, saves it to PlayerPrefs and unlocks the level's dog-house pad before closing.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
    public SimpleButton watchAdButton;
    public GameObject watchAdGreyButton;
    public SimpleButton payButton;
    public SimpleButton closeButton;
    public TextComponent gemCost;
    /// <summary>
    /// Resting y of the price label. Update lowers the label by 4 from this value while the pay
    /// button is held.
    /// </summary>
    private float gemCostPosY;
    private float gemCostStartPosY;

    private int cost;

    private int openTimer;

    void Start() {
        transform.localPosition = new Vector3(0, 16, 0);
        gameObject.SetActive(false);
        gemCostPosY = gemCost.transform.localPosition.y;
        gemCostStartPosY = gemCostPosY;
    }

    void Update() {
        if (openTimer > 0) {
            openTimer++;

            Vector3 scale = transform.localScale;

            // open() sets openTimer to 1 and the scale to 1.1. The increment above runs first, so
            // the scale steps 1.08, 1.06, 1.04, 1.02 and reaches 1 at openTimer 6, where it is
            // clamped and the timer cleared.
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

        // With too few gems a press does nothing. The new total is saved immediately, so the spend
        // persists even if the game stops before another save.
        if (payButton.isPressed() && GameController.instance.totalGems >= cost) {
            GameController.instance.totalGems -= cost;
            GameController.instance.ui.gemCount.setValue(GameController.instance.totalGems);

            PlayerPrefs.SetInt("total gems", GameController.instance.totalGems);
            PlayerPrefs.Save();
            GameController.getCurrentLevel().dogHousePad.unlock();
            close();

            GameServices.TrackEvent("Unlock Checkpoint", "Paid Gems", string.Empty);
        }

        // This branch only closes the popup, starts the video and fades music; nothing is unlocked
        // here.
        if (watchAdButton.isPressed()) {
            close();
            GameServices.ShowVideoAd();
            SoundManager.instance.fadeOutMusic();
            GameServices.TrackEvent("Unlock Checkpoint", "Watched Ad", string.Empty);
        }

        if (payButton.isDown()) {
            gemCost.transform.localPosition = new Vector3(gemCost.transform.localPosition.x, gemCostPosY - 4, gemCost.transform.localPosition.z);
        } else {
            gemCost.transform.localPosition = new Vector3(gemCost.transform.localPosition.x, gemCostPosY, gemCost.transform.localPosition.z);
        }
    }

    public void open() {
        if (openTimer == 0) {
            SoundManager.instance.playSound(SoundManager.instance.menuOpenAudioClip, 0.8f);
            openTimer = 1;

            gameObject.SetActive(true);

            Vector3 scale = transform.localScale;
            scale.x = 1.1f;
            scale.y = 1.1f;
            transform.localScale = scale;

            cost = GameController.instance.levelParameters[GameController.currentLevelIndex].cost;
            // The price is 80 percent of the level cost, truncated: a cost of 33 gives 26.4, which
            // is stored as 26.
            cost = (int) (cost * 80f / 100);
            gemCost.setValue(cost);

            payButton.transform.localPosition = new Vector3(payButton.transform.localPosition.x, -26, payButton.transform.localPosition.z);
            gemCost.transform.localPosition = new Vector3(gemCost.transform.localPosition.x, gemCostStartPosY + 22, gemCost.transform.localPosition.z);

            watchAdGreyButton.SetActive(false);
            watchAdButton.gameObject.SetActive(false);

            // Re-reads the baseline after moving the label, so the press offset in Update is
            // measured from this new position rather than from the one saved in Start.
            gemCostPosY = gemCost.transform.localPosition.y;

            GameServices.TrackScreenView("Checkpoint");
        }
    }

    public void close() {
        gameObject.SetActive(false);
    }

    public bool isOpen() {
        // activeInHierarchy is false after close() and also whenever a parent object is inactive.
        return gameObject.activeInHierarchy;
    }
}
