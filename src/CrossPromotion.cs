using UnityEngine;

/// <summary>
/// Links to the studio's other games.
/// </summary>
public class CrossPromotion : MonoBehaviour {
    public static CrossPromotion instance;

    void Awake() {
        instance = this;
    }

    public void OpenMoreRalnozo() {
        Application.OpenURL("http://www.ralnozo.example");
    }
}
