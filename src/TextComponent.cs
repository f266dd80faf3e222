using UnityEngine;

/// <summary>
/// Shows a number in the TextMesh on its object.
/// </summary>
public class TextComponent : MonoBehaviour {
    public void setValue(int value) {
        GetComponent<TextMesh>().text = value.ToString();
    }
}
