/*
 * Runs the game from text. Start resets the player loop, fixes the random seed, builds the prefabs
 * and registers seven scene builders, then loads scene 0 and runs a frame. Main reads standard
 * input one line at a time and passes each line to Command. Command finds the named control among
 * the scene's components or in the pointer table, invokes it and runs one more frame. Each builder
 * empties the pointer table before it builds, so the table holds only the loaded scene's press,
 * release, hover and unhover handlers. Show prints what the scene holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Unity's player for the game: makes the prefabs, registers the seven scenes in build order, loads
/// scene 0, runs the loop and takes the player's taps as commands, one a line, from standard input.
/// </summary>
public static partial class Game
{
    /// <summary>Pointer handlers of the loaded scene's controls, by "verb name".</summary>
    static readonly Dictionary<string, (GameObject control, Action call)> pointer = new Dictionary<string, (GameObject, Action)>();

    /// <summary>
    /// Runs until ReadLine returns null at the end of input. Each line is echoed with a "&gt; "
    /// prefix before it runs, so the output can be read against the command that caused it.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            Command(line);
        }
    }

    public static void Start()
    {
        // Order matters here. The loop is reset before anything is made, and the prefabs exist
        // before any scene is loaded, because the builders read Cars and the other prefab fields.
        PlayerLoop.Reset();
        // A fixed seed makes the random draws repeat from run to run, so the same input gives the
        // same output.
        Random.InitState(1);
        MakePrefabs();
        var scenes = new (string, Action)[] { ("StartMenu", StartMenu), ("Main", Run), ("Menu", Garage), ("UpgradeScreen", UpgradeScreen), ("pickUp", PowerUps), ("BuyCoins", BuyCoins), ("Help", Help) };
        // Each builder is wrapped so the pointer table is cleared first. Without the Clear,
        // handlers registered by an earlier scene would stay in the table under their names.
        foreach (var (name, build) in scenes) PlayerLoop.AddScene(name, () => { pointer.Clear(); build(); });
        SceneManager.LoadScene(0);
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Returns the first component of type T whose object has exactly this name, or null. When
    /// names repeat, such as the five Buy buttons in the garage, which one is returned depends on
    /// the order FindObjectsOfType gives.
    /// </summary>
    static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().FirstOrDefault(c => c.gameObject.name == name);

    /// <summary>Carries out one command; each tap or key is followed by a frame.</summary>
    public static void Command(string line)
    {
        // The line is split into at most two parts, so everything after the first space is the
        // name. For example, "wait 2.5" gives the verb wait and the name "2.5". Extra spaces
        // before the name are trimmed away, and a bare verb leaves the name empty.
        string[] words = line.Trim().Split(' ', 2);
        string verb = words[0], name = words.Length > 1 ? words[1].Trim() : "";
        Action act = null;
        switch (verb)
        {
            case "click":
                Button button = Find<Button>(name);
                // A disabled button counts as absent, so clicking it prints the nothing-to message
                // and fires no listener.
                if (button != null && button.interactable) act = button.onClick.Invoke;
                break;
            case "toggle":
                Toggle toggle = Find<Toggle>(name);
                // The value is flipped and the change event is raised by hand, passing the new
                // state to every listener.
                if (toggle != null) act = () => { toggle.isOn = !toggle.isOn; toggle.onValueChanged.Invoke(toggle.isOn); };
                break;
            case "press": case "release": case "hover": case "unhover":
                // The key is the verb and the name joined by one space, the same key On builds. A
                // control that is inactive, itself or through a parent, is skipped.
                if (pointer.TryGetValue(verb + " " + name, out var p) && p.control.activeInHierarchy) act = p.call;
                break;
            case "key":
                // Key names are parsed ignoring case, so "key leftarrow" matches
                // KeyCode.LeftArrow. An unknown name leaves act null.
                if (Enum.TryParse(name, true, out KeyCode key)) act = () => PlayerLoop.Press(key);
                break;
            case "wait":
                // The invariant culture makes the decimal separator a dot on any machine. Wait
                // returns without the extra frame that taps get.
                if (float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) PlayerLoop.Run(seconds);
                else Console.WriteLine("wait takes seconds, e.g. wait 2.5");
                return;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        // Reached for an unknown control, a disabled button, an inactive pointer target or a key
        // name that did not parse. No frame runs in that case.
        if (act == null) { Console.WriteLine($"nothing to {verb} named {name} here"); return; }
        // An exception from a handler is written to standard error and the frame still runs, so
        // one failing tap does not end the session.
        try { act(); }
        catch (Exception e) { Console.Error.WriteLine(e); }
        PlayerLoop.Frame();
    }

    /// <summary>The screen: texts, controls, what is heard, where the camera looks, then what is drawn and where.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var t in Object.FindObjectsOfType<Text>()) Console.WriteLine($"  {t.gameObject.name}: {t.text}");
        foreach (var s in Object.FindObjectsOfType<Slider>()) Console.WriteLine($"  slider {s.gameObject.name}: {s.value:0.##} ({s.minValue:0.##}..{s.maxValue:0.##})");
        foreach (var t in Object.FindObjectsOfType<Toggle>()) Console.WriteLine($"  toggle {t.gameObject.name}: {(t.isOn ? "on" : "off")}");
        foreach (var b in Object.FindObjectsOfType<Button>())
        {
            Image image = b.GetComponent<Image>();
            Animator anim = b.GetComponent<Animator>();
            // A button whose Image has a red channel below 1 is printed as grey. An Animator adds
            // its current state, and IsPlaying when that bool is set.
            Console.WriteLine($"  button {b.gameObject.name}{(b.interactable ? "" : " disabled")}"
                + (image != null && image.color.r < 1 ? " grey" : "")
                + (anim != null ? $" [{anim.state}{(anim.GetBool("IsPlaying") ? ", IsPlaying" : "")}]" : ""));
        }
        // Only sources that are both enabled and playing are listed as heard.
        foreach (var a in Object.FindObjectsOfType<AudioSource>().Where(a => a.enabled && a.isPlaying))
            Console.WriteLine($"  sound {a.gameObject.name}: volume {a.volume:0.##}, pitch {a.pitch:0.##}");
        foreach (var l in Object.FindObjectsOfType<AudioListener>()) Console.WriteLine($"  listener: {(l.enabled ? "on" : "off")}");
        // The cast to Vector2 drops z, so the Main scene camera's depth of -10 is not printed.
        Console.WriteLine($"  camera at {(Vector2)Camera.main.transform.position}");
        foreach (var r in Object.FindObjectsOfType<Renderer>())
            Console.WriteLine($"  {r.gameObject.name}{(r is SpriteRenderer s && s.sprite != null ? " " + s.sprite.name : "")} at {(Vector2)r.transform.position}");
    }

    // The scene kit: what Unity's editor gives a scene, in code.

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0)
    {
        // A null parent leaves the object at the scene root. x and y are local to the parent.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The object is made and then deactivated, like the help InfoPanel and the pickup pointers.
    /// Pointer handlers on it are skipped until it is activated.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent = null) => Obj(name, parent).Also(go => go.SetActive(false));

    /// <summary>
    /// Runs act on the value and returns that same value, so setup can be chained inside an
    /// expression, as Hidden and Label do.
    /// </summary>
    static T Also<T>(this T thing, Action<T> act) { act(thing); return thing; }

    static Text Label(string name, GameObject parent = null, string text = "") => Obj(name, parent).AddComponent<Text>().Also(t => t.text = text);

    static Button Btn(string name, Action onClick, GameObject parent = null)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Toggle Tog(string name, bool on, Action<bool> changed, GameObject parent)
    {
        // isOn is set before the listener is added, so the starting value never calls changed.
        var toggle = Obj(name, parent).AddComponent<Toggle>();
        toggle.isOn = on;
        toggle.onValueChanged.AddListener(changed);
        return toggle;
    }

    static Slider Bar(string name, float min, float max, GameObject parent = null)
    {
        var slider = Obj(name, parent).AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        return slider;
    }

    /// <summary>
    /// A second registration with the same verb and control name replaces the first.
    /// </summary>
    static void On(string verb, GameObject control, Action call) => pointer[verb + " " + control.name] = (control, call);

    /// <summary>
    /// This is a property, so every read makes a new clip. A chain such as m.Swipe = m.Click =
    /// m.Buy = Clip reads it once, so all three fields share one clip.
    /// </summary>
    static AudioClip Clip => new AudioClip();

    static AudioSource Audio(GameObject go) => go.AddComponent<AudioSource>();

    static void MainCamera(GameObject parent = null)
    {
        // The MainCamera tag is what Camera.main looks for. The AudioListener is on the same
        // object as the camera.
        var cam = Obj("Main Camera", parent, "MainCamera");
        cam.AddComponent<Camera>().orthographicSize = 10;
        cam.AddComponent<AudioListener>();
    }
}
