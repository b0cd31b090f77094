using System;
using System.Globalization;
using UnityEngine;
using static System.FormattableString;

/// <summary>
/// The host's part: loads "menu" and turns typed lines into taps, swipes and the back key. Points
/// are screen pixels from the top left.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Scenes.Register();
        Engine.Boot("menu");
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float At(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "click":
                Press(At(1), At(2), At(1), At(2));
                break;
            case "swipe":
                Press(At(1), At(2), At(3), At(4));
                break;
            case "escape":
                Input.escape = true;
                Engine.Frame();
                break;
            case "wait":
                for (int i = (int)Math.Round(At(1) * 50); i > 0 && !Engine.quit; i--)
                    Engine.Frame();
                break;
            case "show":
                Show();
                break;
            case "":
                break;
            default:
                Console.Error.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>Presses at the first point, then releases at the second a frame later.</summary>
    static void Press(float x1, float y1, float x2, float y2)
    {
        Input.mousePosition = new Vector3(x1, Screen.height - y1, 0);
        Input.mouseDown = true;
        Engine.Frame();
        Input.mousePosition = new Vector3(x2, Screen.height - y2, 0);
        Input.mouseUp = true;
        Engine.Frame();
    }

    /// <summary>The last frame's GUI, then each active object with a renderer in front of the camera.</summary>
    static void Show()
    {
        foreach (string drawn in GUI.screen)
            Engine.output.WriteLine(drawn);
        Camera camera = Camera.main;
        foreach (Renderer renderer in UnityEngine.Object.FindObjectsOfType(typeof(Renderer)))
        {
            Vector3 p = camera.WorldToScreenPoint(renderer.transform.position);
            if (p.z > 0)
                Engine.output.WriteLine(Invariant($"object {renderer.gameObject.name} {p.x:0} {Screen.height - p.y:0}"));
        }
    }
}
