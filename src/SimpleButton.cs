using UnityEngine;

/// <summary>
/// Button driven by the mouse messages. isDown() holds while the mouse is pressed on it, and
/// isPressed() is true for the one frame of a completed click. Nothing counts while not clickable.
/// </summary>
public class SimpleButton : MonoBehaviour {
    public Sprite spriteUp;

    private bool clickable = true;
    private bool down;
    private int pressedFrame = -1;

    public SpriteRenderer spriteRenderer {
        get { return GetComponent<SpriteRenderer>(); }
    }

    void OnMouseDown() {
        down = clickable;
    }

    void OnMouseUp() {
        down = false;
    }

    void OnMouseUpAsButton() {
        if (clickable) {
            pressedFrame = Time.frameCount;
        }
    }

    void LateUpdate() {
        spriteRenderer.sprite = spriteUp;
    }

    public void setClickable(bool clickable) {
        this.clickable = clickable;
        down = down && clickable;
    }

    public bool isDown() {
        return down;
    }

    // Stamped with the frame rather than cleared in LateUpdate, which a button hidden by its own
    // click would not get.
    public bool isPressed() {
        return pressedFrame == Time.frameCount;
    }
}
