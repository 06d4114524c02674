// The start: does the engine host's part. It registers the two scenes, reads a step per input line,
// runs the step's frames and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public static class Program
{
    /// <summary>
    /// The element that last got a PointerEnterEvent. The next hover sends it a PointerLeaveEvent
    /// before entering the new one. Run clears it, so a second run starts with nothing hovered.
    /// </summary>
    static VisualElement hovered;

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // Clearing first keeps build index 0 on the menu and 1 on the level even when Run is
        // called more than once.
        SceneManager.scenes.Clear();
        SceneManager.scenes.Add(Scenes.MainMenu);
        SceneManager.scenes.Add(Scenes.Level);
        // The pointer starts at the screen's centre, (960, 540, 0) for 1920 × 1080.
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        hovered = null;
        SceneManager.LoadScene(0);
        // LoadScene only builds the scene and calls Awake; this frame runs Start on the menu's
        // scripts before the first input line.
        Engine.Frame();
        // Text after '#' is dropped and the rest is split on spaces. A blank or comment-only line
        // gives no words, and Step then returns at once.
        for (string line; (line = input.ReadLine()) != null;) Step(line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>Keys are pressed at the step's first frame and held through it; a number is the step's length in seconds.</summary>
    static void Step(string[] words)
    {
        if (words.Length == 0) return;
        var keys = new HashSet<KeyCode>();
        int frames = 1;
        float mouseX = 0;
        foreach (var word in words)
        {
            // A word without '=' gets a null value, which the key branches below require.
            // "mouse=10,20" splits into ("mouse", "10,20").
            var (name, value) = word.Contains('=') ? (word[..word.IndexOf('=')], word[(word.IndexOf('=') + 1)..]) : (word, null);
            // The whole word is tried as a number first. "0.5" gives 0.5 / 0.02 = 25 frames, and
            // "0.001" rounds to 0 and is raised to 1.
            if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) frames = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime));
            else if (name == "MouseX") mouseX = float.Parse(value, CultureInfo.InvariantCulture);
            else if (name == "mouse") Input.mousePosition = new Vector3(float.Parse(value.Split(',')[0], CultureInfo.InvariantCulture), float.Parse(value.Split(',')[1], CultureInfo.InvariantCulture), 0);
            else if (name == "hover" && Element<VisualElement>(value) is VisualElement entered)
            {
                hovered?.SendEvent(new PointerLeaveEvent { target = hovered });
                (hovered = entered).SendEvent(new PointerEnterEvent { target = entered });
            }
            else if (name == "click" && Element<Button>(value) is Button button) button.Click();
            else if (value == null && Enum.TryParse(word, true, out KeyCode key)) keys.Add(key);
            else if (value == null) Engine.Print("unknown input: " + word);
        }
        // Keys count as pressed only on frame 0 but stay held on every frame, and mouseX is
        // applied on every frame.
        for (int frame = 0; frame < frames; frame++)
        {
            Input.held = keys;
            Input.pressed = frame == 0 ? keys : new HashSet<KeyCode>();
            Input.mouseX = mouseX;
            Engine.Frame();
        }
        // Clearing both sets afterwards stops keys from carrying over into the next line's frames.
        Input.held = Input.pressed = new HashSet<KeyCode>();
        // Unity's bool conversion is false for null and for a destroyed object, so the report
        // appears only while the level's player exists.
        if (Scenes.player) PrintPlayer();
    }

    static T Element<T>(string name) where T : VisualElement
    {
        // The first UIDocument whose tree holds a matching element wins. On no match it prints and
        // returns null, and the caller's `is` pattern then skips the hover or click.
        var element = UnityEngine.Object.FindObjectsOfType<UIDocument>().Select(d => d.rootVisualElement.Q<T>(name)).FirstOrDefault(e => e != null);
        if (element == null) Engine.Print("no element " + name);
        return element;
    }

    /// <summary>The player's position and facing, and what is straight ahead of the active camera.</summary>
    static void PrintPlayer()
    {
        // If the ray hits no collider, the line reports "nothing".
        var camera = UnityEngine.Object.FindObjectsOfType<Camera>().First().transform;
        string ahead = Physics.Raycast(camera.position, camera.forward, out RaycastHit hit)
            ? string.Format(CultureInfo.InvariantCulture, "{0} at {1:0.00} m", hit.collider.name, hit.distance) : "nothing";
        var player = Scenes.player.transform;
        Engine.Print(string.Format(CultureInfo.InvariantCulture, "player at {0} facing {1:0}, ahead: {2}", player.position, player.rotation.eulerAngles.y, ahead));
    }
}
