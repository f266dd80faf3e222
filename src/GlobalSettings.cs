using UnityEngine;

/// <summary>
/// Camera settings shared by the scripts that place things at the screen's edges.
/// </summary>
public static class GlobalSettings {
    // Half the camera's height, in world units.
    public static float cameraZoomNormalSize = 160;
    public static float screenRatio;

    public static void computeCameraSettings() {
        screenRatio = (float) Screen.width / Screen.height;
    }
}
