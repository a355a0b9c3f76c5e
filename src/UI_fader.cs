using UnityEngine;
using UnityEngine.UI;

public class UI_fader : MonoBehaviour {

    public float speed = 1;
    float targetAlpha;

    /// <summary>
    /// Fade(true) takes the image to transparent, Fade(false) to opaque.
    /// </summary>
    public void Fade(bool fadeIn)
    {
        targetAlpha = fadeIn ? 0 : 1;
    }

    // Moves the alpha by speed * deltaTime and disables itself when there.
    void Update () {
        Image image = GetComponent<Image>();
        Color color = image.color;
        float step = speed * Time.deltaTime;
        color.a = color.a > targetAlpha ? Mathf.Max(color.a - step, targetAlpha) : Mathf.Min(color.a + step, targetAlpha);
        image.color = color;
        if (color.a == targetAlpha) {
            enabled = false;
        }
    }
}
