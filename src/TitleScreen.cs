using UnityEngine;

/// <summary>
/// Title screen: plays the title music, the cog opens the settings panel and play fades into the
/// game.
/// </summary>
public class TitleScreen : MonoBehaviour {
    public GameObject darkenBackground;
    public SimpleButton playButton;
    public SimpleButton cog;
    public Settings settings;
    public TransitionController transition;

    void Start() {
        SoundManager.instance.playMusic(SoundManager.instance.musicTitleAudioClip, 0.95f);
    }

    void Update() {
        if (cog.isPressed()) {
            settings.open();
        }

        if (playButton.isPressed()) {
            transition.fadeIn("Game", true);
        }
    }
}
