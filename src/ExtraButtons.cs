/*
 * Drives a row of four extra buttons that share one resting height: achievements, sharing, ad
 * removal and a cross-promotion link. Start records that height and hides all four. Update lowers
 * any held button by 4 and passes each press to the matching GameServices or CrossPromotion call.
 * setOpacity tints all four together, but does nothing while the achievements button is inactive.
 */
using UnityEngine;

public class ExtraButtons : MonoBehaviour {
    public SimpleButton achievementsButton;
    public SimpleButton shareButton;
    public SimpleButton removeAdsButton;
    public SimpleButton ralnozoButton;

    /// <summary>
    /// Shared baseline taken from the achievements button. All four buttons are set to this height
    /// every frame, whatever height they started at.
    /// </summary>
    private float yPos;

    void Start() {
        yPos = achievementsButton.transform.localPosition.y;
        achievementsButton.gameObject.SetActive(false);
        shareButton.gameObject.SetActive(false);
        removeAdsButton.gameObject.SetActive(false);
        ralnozoButton.gameObject.SetActive(false);
    }

    void Update() {
        // Pressed look: a held button sits 4 below yPos and snaps back when released.
        if (achievementsButton.isDown()) {
            achievementsButton.transform.localPosition = new Vector3(achievementsButton.transform.localPosition.x, yPos - 4, achievementsButton.transform.localPosition.z);
        } else {
            achievementsButton.transform.localPosition = new Vector3(achievementsButton.transform.localPosition.x, yPos, achievementsButton.transform.localPosition.z);
        }

        if (shareButton.isDown()) {
            shareButton.transform.localPosition = new Vector3(shareButton.transform.localPosition.x, yPos - 4, shareButton.transform.localPosition.z);
        } else {
            shareButton.transform.localPosition = new Vector3(shareButton.transform.localPosition.x, yPos, shareButton.transform.localPosition.z);
        }

        if (removeAdsButton.isDown()) {
            removeAdsButton.transform.localPosition = new Vector3(removeAdsButton.transform.localPosition.x, yPos - 4, removeAdsButton.transform.localPosition.z);
        } else {
            removeAdsButton.transform.localPosition = new Vector3(removeAdsButton.transform.localPosition.x, yPos, removeAdsButton.transform.localPosition.z);
        }

        if (ralnozoButton.isDown()) {
            ralnozoButton.transform.localPosition = new Vector3(ralnozoButton.transform.localPosition.x, yPos - 4, ralnozoButton.transform.localPosition.z);
        } else {
            ralnozoButton.transform.localPosition = new Vector3(ralnozoButton.transform.localPosition.x, yPos, ralnozoButton.transform.localPosition.z);
        }

        if (ralnozoButton.isPressed()) {
            CrossPromotion.instance.OpenMoreRalnozo();
        }

        if (achievementsButton.isPressed()) {
            GameServices.ShowAchievements();
        }

        if (shareButton.isPressed()) {
            // The share text includes the checkpoint number only when the current level has a
            // dog-house pad. Unity's object test treats a missing or destroyed pad as false. The
            // number comes from LevelSelect.getCheckpointDisplayNumber.
            if (GameController.getCurrentLevel().dogHousePad) {
                int displayNumber = LevelSelect.getCheckpointDisplayNumber(GameController.currentLevelIndex);
                GameServices.SocialShareWithScreenshot(GameServices.SocialServices.Generic, "I've reached doghouse " + displayNumber + " at Silly Sausage! Check it out! #Ralnozo http://www.ralnozo.example/mobile/?app=sillysausagemobile 🐾");    
            } else {
                GameServices.SocialShareWithScreenshot(GameServices.SocialServices.Generic, "Really enjoying Silly Sausage! Check it out! #Ralnozo http://www.ralnozo.example/mobile/?app=sillysausagemobile 🐾");        
            }
        }

        if (removeAdsButton.isPressed()) {
            GameServices.RemoveAdsInApp();
        }
    }

    public void setOpacity(float opacity) {
        // The achievements button's active state stands in for the whole row, since Start hides
        // all four together.
        if (!achievementsButton.gameObject.activeInHierarchy) {
            return;
        }

        achievementsButton.spriteRenderer.color = new Color(1, 1, 1, opacity);
        shareButton.spriteRenderer.color = new Color(1, 1, 1, opacity);
        removeAdsButton.spriteRenderer.color = new Color(1, 1, 1, opacity);
        ralnozoButton.spriteRenderer.color = new Color(1, 1, 1, opacity);
    }
}
