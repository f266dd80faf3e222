using UnityEngine;

/// <summary>
/// The in-game interface: gem count, pause button and the dialogs that GameController hands out.
/// </summary>
public class UI : MonoBehaviour {
    public TextComponent gemCount;
    public SimpleButton pauseButton;
    public PauseMenu pauseMenu;
    public Checkpoint checkpoint;
    public LevelSelect levelSelect;
    public UIDog uiDog;

    void Start() {
        gemCount.setValue(GameController.instance.totalGems);
    }

    void Update() {
        if (pauseButton.isPressed()) {
            pauseMenu.open();
        }
    }
}
