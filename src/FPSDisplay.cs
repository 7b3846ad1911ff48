/*
 * Draws the smoothed frame time and frames per second as red IMGUI text near the bottom of the
 * screen.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;

    void Update()
    {
        // Moves the average a tenth of the way toward each new frame time, damping single-frame
        // spikes.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // The label's height and font size are 2% of screen height, e.g. 20 pixels on a 1000-pixel
        // screen.
        Rect rect = new Rect(0, h - 200, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = Color.red;
        style.fontStyle = FontStyle.Bold;
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
