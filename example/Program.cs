// The start: does the Unity player's part. Builds the scenes, runs the frames, takes the player's
// trigger, keys, clicks and slides from standard input and shows the scene as text.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Switching to the invariant culture makes float.Parse read "0.5" with a dot and makes vectors
// print with dots, whatever the machine's locale.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Register();
// The first command-line argument names the starting scene; with none, "Main Menu" is loaded.
Engine.Load(args.Length > 0 ? args[0] : "Main Menu");
string line;
// Reading stops at the end of input or as soon as the game has asked to quit.
while (!Application.isQuitting && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (words.FirstOrDefault())
    {
        case "trigger":
            // The gamepad is created only on the first trigger command, so until then the scripts
            // see Gamepad.current as null.
            Gamepad.current ??= new Gamepad();
            Gamepad.current.rightTrigger.value = float.Parse(words[1]);
            break;
        case "wait":
            // Seconds become frames at 60 per second: "wait 0.5" runs 30 frames and "wait 1" runs
            // 60, and the loop stops early if a frame makes the game quit.
            for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0 && !Application.isQuitting; i--)
                Engine.Frame();
            break;
        // Only "key escape" is handled here; any other key falls through to "unknown command".
        case "key" when words.ElementAtOrDefault(1) == "escape":
            Input.PressKey(KeyCode.Escape);
            Engine.Frame();
            break;
        case "click":
        case "slide":
            // A control is refused when its name is not in the current scene's table or its object
            // is inactive, such as a pause-menu button while the menu is hidden.
            if (!Scenes.controls.TryGetValue(words[1], out var control) || !control.obj.activeSelf)
            {
                Console.WriteLine(words[1] + " can't be pressed here");
                break;
            }
            // The slider value is set before the handler runs, so the handler reads the new value;
            // "slide MusicVolume 0.3" sets 0.3 and then calls the setter.
            if (words[0] == "slide")
                control.obj.GetComponent<Slider>().value = float.Parse(words[2]);
            control.act();
            // One frame runs after each press so that its effects appear before the next command.
            Engine.Frame();
            break;
        case "show":
            Show();
            break;
        // A blank line splits into no words, so FirstOrDefault gives null and the line is ignored.
        case null:
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}
if (Application.isQuitting)
    Console.WriteLine("Quit");

static void Show()
{
    // The active scene's build index is the position of its entry in Engine.scenes, which gives
    // its name.
    Console.WriteLine("Scene: " + Engine.scenes[SceneManager.GetActiveScene().buildIndex].name);
    foreach (var obj in Engine.objects.Where(o => o.activeSelf))
    {
        // Each active object prints its name and position, then one part per known component kind;
        // other components map to null and are dropped.
        var parts = obj.GetComponents<Component>().Select(c => c switch
        {
            SpriteRenderer r => "sprite=" + r.sprite?.name + (r.material == null ? "" : " material=" + r.material.name + " offset=" + r.material.mainTextureOffset),
            Text t => "text=\"" + t.text + "\"",
            Image i => "image=" + i.sprite?.name,
            Slider s => "slider=" + s.value.ToString("F2"),
            AudioSource a => $"audio={a.clip?.name ?? "none"} volume={a.volume:F2} mute={a.mute} pitch={a.pitch:F2}",
            _ => null,
        }).Where(p => p != null);
        Console.WriteLine(string.Join(" ", parts.Prepend(obj.name + " " + obj.transform.position)));
    }
}
