/*
 * The player's side of the engine's part: input set frame by frame as a finger or mouse would
 * give it, and buttons clicked. Shared by the example and the tests.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Selects the button and clicks it, then lets the 0.2 s and 0.3 s delays of its handlers pass.</summary>
    public static void Click(Button button)
    {
        button.Select();
        button.onClick.Invoke();
        Host.Run(0.4f);
    }

    public static void Press(Vector2 world) { MoveTo(world, true); }

    public static void MoveTo(Vector2 world, bool held = true)
    {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.mouseHeld = held;
        Host.Frame();
    }

    public static void Release() { Input.mouseHeld = false; Host.Frame(); }

    public static void Tap(Vector2 world) { Press(world); Release(); }

    /// <summary>Presses at from, moves there in steps over the frames, and releases.</summary>
    public static void Drag(Vector2 from, Vector2 to, int steps = 10)
    {
        Press(from);
        for (int i = 1; i <= steps; i++) MoveTo(Vector2.Lerp(from, to, (float)i / steps));
        Release();
    }

    public static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
