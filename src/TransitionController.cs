using UnityEngine;

/// <summary>
/// Screen cover for scene changes: fadeIn() shows it, raises its opacity by speed each frame, then
/// loads the level. Update keeps running while time is stopped, so a paused game can still leave.
/// </summary>
public class TransitionController : MonoBehaviour {
    // Whether the next scene is entered with the dog.
    public static bool useDog;

    private string level;
    private float speed;
    private float opacity;

    void Start() {
        GlobalSettings.computeCameraSettings();
        updateScale();
        remove();
    }

    void Update() {
        if (level != null) {
            opacity += speed;
            GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, opacity);

            if (opacity >= 1) {
                Application.LoadLevel(level);
                level = null;
            }
        }
    }

    public void fadeIn(string level, bool withDog, float speed = 0.05f) {
        useDog = withDog;
        this.level = level;
        this.speed = speed;
        gameObject.SetActive(true);
    }

    public void updateScale() {
        float height = GlobalSettings.cameraZoomNormalSize * 2;
        transform.localScale = new Vector3(height * GlobalSettings.screenRatio, height, 1);
    }

    public void remove() {
        level = null;
        opacity = 0;
        gameObject.SetActive(false);
    }
}
