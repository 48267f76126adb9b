// The engine's part of the example: scene building helpers, the frame loop and the typed commands.
// Each scene is a static method of Escenas (Escenas*.cs) named as the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Scenes in build order (the index OnLevelWasLoaded receives).</summary>
    public static readonly string[] scenes = { "Portada", "Settings", "SelLevel0", "SelLevel1", "Levely5", "Levely5_basic", "Levely5_6x6", "Levely5_7x7", "Store", "Levely5z", "Levely5z_7x7", "Levelz5" };

    /// <summary>Buttons of the scene by the "Script.method" their On Click calls, each with the argument it passes.</summary>
    static readonly Dictionary<string, List<(Button b, object arg)>> wiring = new Dictionary<string, List<(Button, object)>>();

    /// <summary>
    /// A new run: a clean engine, then the first scene (Portada unless told). The game works in the
    /// data folder laid out as its project folder, where the editors' saves into the relative
    /// Assets/Resources/ land (as in the Unity editor, whose asset folder Resources.Load also reads).
    /// </summary>
    public static void Start(string scene = "Portada")
    {
        Directory.CreateDirectory(Path.Combine(Application.persistentDataPath, "Assets", "Resources"));
        Environment.CurrentDirectory = Application.persistentDataPath;
        Engine.Reset();
        Engine.scenes = scenes;
        Engine.buildScene = Build;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    static void Build(string name)
    {
        wiring.Clear();
        MethodInfo m = typeof(Escenas).GetMethod(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        if (m == null) Console.WriteLine("no scene " + name + " in the example");
        else m.Invoke(null, null);
    }

    // ---- building helpers ----

    /// <summary>A scene object with the script T, its placeholder fields filled.</summary>
    public static T Script<T>(string name = null) where T : MonoBehaviour, new()
    {
        T s = new GameObject(name ?? typeof(T).Name).AddComponent<T>();
        return s;
    }

    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent;
        return g;
    }

    public static Text Label(string name, Transform parent = null) => Obj(name, parent).AddComponent<Text>();

    /// <summary>A button (Image + Button) whose On Click calls script.method (with arg, when it carries one).</summary>
    public static GameObject Boton(string name, MonoBehaviour script, string method, Transform parent = null, object arg = null)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Image>();
        Button b = g.AddComponent<Button>();
        if (script != null) Wire(b, script, method, arg);
        return g;
    }

    /// <summary>Adds script.method (with arg, as Unity's On Click holds it) to the button's On Click.</summary>
    public static void Wire(Button b, MonoBehaviour script, string method, object arg = null)
    {
        string key = script.GetType().Name + "." + method;
        if (!wiring.TryGetValue(key, out var botones)) wiring[key] = botones = new List<(Button, object)>();
        botones.Add((b, arg));
        MethodInfo m = script.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
        b.onClick.AddListener(() => m.Invoke(script, arg == null ? null : new[] { arg }));
    }

    /// <summary>
    /// Fills each public field of the script that the scene would set and nothing set yet with a
    /// blank placeholder object of the field's type, a child of the script's object.
    /// </summary>
    public static T Fill<T>(T script) where T : MonoBehaviour
    {
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.GetValue(script) is UnityEngine.Object o && o) continue;
            object v = Placeholder(f.FieldType, f.Name, script.transform);
            if (v != null) f.SetValue(script, v);
        }
        return script;
    }

    static object Placeholder(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject)) { GameObject g = Obj(name, parent); g.AddComponent<Image>(); g.AddComponent<Button>(); return g; }
        if (t == typeof(Transform)) return Obj(name, parent).transform;
        if (t == typeof(Material)) return new Material { name = name };
        if (t == typeof(AudioClip)) return new AudioClip { name = name };
        if (typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
        {
            GameObject g = Obj(name, parent);
            Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(g, null);
            return c;
        }
        return null;
    }

    // ---- running ----

    /// <summary>Runs one typed command; false once the run should end.</summary>
    public static bool Command(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return true;
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "show": Show(); return true;
                case "wait": Engine.Wait(F(1)); break;
                case "frames": Engine.Frames(int.Parse(w[1])); break;
                case "tap": Tap(w[1], w.Length > 2 ? w[2] : null); break;
                case "slider": Slider(w[1], F(2)); break;
                case "mouse":
                    Engine.Mouse(new Vector3(F(2), F(3), 0), w[1] != "up");
                    Engine.Frame();
                    break;
                case "touch":
                    TouchPhase p = w[1] == "began" ? TouchPhase.Began : w[1] == "moved" ? TouchPhase.Moved : TouchPhase.Ended;
                    Engine.AddTouch(p, new Vector2(F(2), F(3)));
                    Engine.Frame();
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + line);
        }
        catch (TargetInvocationException e) when (!Engine.rethrow)
        {
            // A tapped method's exception is logged and the game goes on, as for the scripts' messages.
            Engine.Report($"error {line}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
        }
        return !Engine.quit;
    }

    static MonoBehaviour Find(string script) =>
        Engine.SceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == script);

    /// <summary>
    /// Presses a button of the scene whose On Click calls script.method with that argument; its On
    /// Click runs in the next frame, at Update time, as Unity's event system handles a click. Any
    /// other method answers "no button"; a hidden or greyed button, "not interactable".
    /// </summary>
    public static void Tap(string target, string arg = null)
    {
        var botones = wiring.TryGetValue(target, out var todos) ? todos.Where(x => x.b && (x.arg == null ? arg == null : Convert.ToString(x.arg, CultureInfo.InvariantCulture) == arg)).ToList() : null;
        if (botones == null || botones.Count == 0) { Console.WriteLine("no button for " + target + (arg == null ? "" : " " + arg) + " in this scene"); return; }
        Button b = botones.Select(x => x.b).FirstOrDefault(x => x.interactable && x.gameObject.activeInHierarchy);
        if (b == null)
        {
            Console.WriteLine(target + ": button not interactable");
            return;
        }
        Engine.Click("tap " + target + (arg == null ? "" : " " + arg), b.onClick.Invoke);
        // The frame of the click, and the next, where what it showed starts (a finger's tap lasts longer).
        Engine.Frames(2);
    }

    /// <summary>Moves the slider held in script.field to a value; its On Value Changed runs.</summary>
    public static void Slider(string target, float value)
    {
        string[] sm = target.Split('.');
        MonoBehaviour s = sm.Length == 2 ? Find(sm[0]) : null;
        if (!(s?.GetType().GetField(sm[1])?.GetValue(s) is Slider sl)) { Console.WriteLine("no slider " + target + " in this scene"); return; }
        sl.value = value;
        sl.onValueChanged.Invoke();
        Engine.Frame();
    }

    /// <summary>The scene's name and its active objects, with texts, interactable state and screen position.</summary>
    public static void Show()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject g in Engine.SceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList())
            Show(g.transform, 1);
    }

    static void Show(Transform t, int depth)
    {
        GameObject g = t.gameObject;
        string line = new string(' ', depth * 2) + g.name;
        if (g.tag != "Untagged") line += " [" + g.tag + "]";
        if (g.GetComponent<Text>() is Text tx && tx) line += " \"" + tx.text + "\"";
        if (g.GetComponent<Button>() is Button b && b && !b.interactable) line += " (not interactable)";
        if (g.GetComponent<Slider>() is Slider sl && sl) line += " value " + sl.value.ToString("0.00", CultureInfo.InvariantCulture);
        // Where it is on screen: what has a collider, and a script's object once off the origin;
        // a script's object turned, by its angles.
        bool script = g.components.OfType<MonoBehaviour>().Any();
        if ((g.GetComponent<Collider>() is Collider c && c || script && t.position.magnitude > 1e-3f && !g.GetComponent<Camera>()) && Camera.main is Camera cam && cam)
        {
            Vector3 p = cam.WorldToScreenPoint(t.position);
            if (p.z > 0) line += $" at screen {p.x:0} {p.y:0}";
        }
        Vector3 e = t.eulerAngles + Vector3.zero;  // no "-0"
        if (script && e.magnitude > 1e-3f) line += FormattableString.Invariant($" turned {e.x:0.#} {e.y:0.#} {e.z:0.#}");
        Console.WriteLine(line);
        foreach (Transform child in t)
            if (child.gameObject.activeInHierarchy) Show(child, depth + 1);
    }
}
