using UnityEngine;

/// <summary>
/// The dog that comes with the pause menu. The extra buttons are shown and faded in with it, and
/// hidden when it closes.
/// </summary>
public class UIDog : MonoBehaviour {
    public ExtraButtons extraButtons;
    public bool isOpen;

    private float opacity;

    void Update() {
        if (isOpen && opacity < 1) {
            opacity += 0.125f;
            extraButtons.setOpacity(opacity);
        }
    }

    public void open() {
        isOpen = true;
        opacity = 0;
        showExtraButtons(true);
        extraButtons.setOpacity(opacity);
    }

    public void close() {
        isOpen = false;
        showExtraButtons(false);
    }

    private void showExtraButtons(bool show) {
        foreach (SimpleButton button in new SimpleButton[] { extraButtons.achievementsButton, extraButtons.shareButton, extraButtons.removeAdsButton, extraButtons.ralnozoButton }) {
            button.gameObject.SetActive(show);
        }
    }
}
