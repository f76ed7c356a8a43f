// The start: does the engine's part for the game's scripts. It loads MainMenu from the scenes that
// Scenes builds, reads the player's actions from standard input, one a line, runs the frames and
// prints what a player would see change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Play
{
    static Dictionary<string, string> seen = new Dictionary<string, string>();

    static Play() => SceneManager.scenesInBuild = Scenes.InBuild;

    public static void Main()
    {
        Open("MainMenu");
        string line;
        while (!Application.quitAsked && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Loads the scene and runs its first frame, as at launch.</summary>
    public static void Open(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
        Report();
    }

    /// <summary>
    /// One action: `key Escape`, `wait 2`, a click naming its handler as a button's OnClick does
    /// (`StoreManager.Next`, `levelManager1.levelSetting 3`), or a Toggle field (`MainMenuController.btnSound`).
    /// A click runs one frame, and the first frame of a scene that it loads.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "key")
        {
            // Held for one frame, let go on the next.
            var key = Enum.Parse<KeyCode>(words[1]);
            Engine.Hold(key, true);
            Engine.Frame();
            Engine.Hold(key, false);
            Engine.Frame();
        }
        else if (words[0] == "wait")
        {
            for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.frameLength); i > 0; i--) Engine.Frame();
        }
        else
        {
            Click(words);
            Report();
            if (Engine.Frame()) Engine.Frame();
        }
        Report();
    }

    static void Click(string[] words)
    {
        string[] handler = words[0].Split('.');
        Component target = handler.Length != 2 ? null : Engine.objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == handler[0]);
        if (target?.GetType().GetField(handler[1])?.GetValue(target) is Toggle toggle)
        {
            toggle.isOn = !toggle.isOn;
            return;
        }
        MethodInfo method = target?.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == handler[1] && m.GetParameters().Length == words.Length - 1);
        if (method == null)
        {
            Console.WriteLine($"no handler {words[0]} in scene {Engine.scene}");
            return;
        }
        // A component parameter, as OnTriggerEnter's Collider, takes the named object's component.
        object[] args = method.GetParameters().Select((p, i) => typeof(Component).IsAssignableFrom(p.ParameterType)
            ? GameObject.Find(words[i + 1])?.GetComponent(p.ParameterType)
            : Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    /// <summary>Prints each thing on show that changed since the last report; an object newly hidden is printed only if it was seen.</summary>
    static void Report()
    {
        Dictionary<string, string> now = Snapshot();
        foreach (var (key, value) in now)
        {
            if (seen.TryGetValue(key, out string before) ? before != value : value != "hidden") Console.WriteLine(key + ": " + value);
        }
        seen = now;
    }

    static Dictionary<string, string> Snapshot()
    {
        var now = new Dictionary<string, string>
        {
            ["scene"] = Engine.scene,
            ["time scale"] = Time.timeScale.ToString(),
            ["volume"] = AudioListener.volume.ToString()
        };
        foreach (var (key, value) in PlayerPrefs.All) now["PlayerPrefs " + key] = value.ToString();
        foreach (GameObject o in Engine.objects.Where(o => o.transform.parent == null || o.transform.parent.gameObject.activeInHierarchy))
        {
            string path = Path(o.transform);
            now[path] = o.activeSelf ? "shown" : "hidden";
            if (!o.activeInHierarchy) continue;
            string position = o.transform.position.ToString(), rotation = o.transform.localEulerAngles.ToString(), zero = Vector3.zero.ToString();
            if (position != zero) now[path + " position"] = position;
            if (rotation != zero) now[path + " rotation"] = rotation;
            foreach (Component c in o.GetComponents<Component>())
            {
                string value = c switch
                {
                    Text text => '"' + text.text + '"',
                    Image image => $"fill {image.fillAmount:F2}",
                    Button button => button.interactable ? "interactable" : "not interactable",
                    Toggle toggle => toggle.isOn ? "on" : "off",
                    AudioSource audio => (audio.isPlaying ? "playing " : "stopped ") + audio.clip?.name,
                    CanvasGroup group => $"alpha {group.alpha:F2}",
                    Renderer renderer => "colour " + renderer.material.color,
                    Light light => "colour " + light.color,
                    navMove mover => mover.moving ? "moving" : "still",
                    RCC_Camera camera => camera.playerCar ? "following " + Path(camera.playerCar) : "following nothing",
                    _ => null
                };
                if (value != null) now[path + " " + c.GetType().Name] = value;
            }
        }
        return now;
    }

    static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
}
