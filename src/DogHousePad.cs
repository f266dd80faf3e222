using UnityEngine;

/// <summary>
/// A level's checkpoint pad. Clicking it while the level's checkpoint is locked opens the checkpoint
/// dialog.
/// </summary>
public class DogHousePad : MonoBehaviour {
    void OnMouseUpAsButton() {
        if (GameController.instance.checkpoints[GameController.currentLevelIndex] == LevelCheckPoints.LOCKED) {
            GameController.instance.ui.checkpoint.open();
        }
    }

    public void unlock() {
        GameController.instance.checkpoints[GameController.currentLevelIndex] = LevelCheckPoints.UNLOCKED_NEW_CP;
        PlayerPrefs.SetInt("checkpoint" + GameController.currentLevelIndex, (int) LevelCheckPoints.UNLOCKED_NEW_CP);
        PlayerPrefs.Save();
    }
}
