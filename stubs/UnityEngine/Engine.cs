// Stand-in for the Unity engine, not the engine: the host side (scene builders, scene loads, frames
// with given input) and the lifecycle messages, scene manager, time, input, screen and saved settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine;

public static class Engine
{
    static readonly List<GameObject> objects = new();
    static readonly Dictionary<string, Action> builders = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();
    static readonly List<(float at, Object o)> timed = new();
    static bool building;
    static string pendingScene;
    static int pendingFrames;
    internal static string activeScene = "";

    public static IEnumerable<GameObject> Roots => objects.Where(g => !g.destroyed && g.transform.parent == null).ToList();

    public static void RegisterScene(string name, Action builder) => builders[name] = builder;

    // Back to a new process: no objects, no saved settings, time 0, the given random seed.
    public static void Reset(int seed = 1)
    {
        foreach (GameObject g in objects.ToList()) DestroyNow(g);
        objects.Clear();
        timed.Clear();
        PlayerPrefs.all.Clear();
        pendingScene = null;
        Time.time = 0;
        Random.InitState(seed);
    }

    // Every object but the DontDestroyOnLoad ones goes, then the scene's builder makes the new one,
    // which wakes only once it is whole.
    public static void LoadScene(string name)
    {
        Action build = builders[name];
        foreach (GameObject g in objects.Where(g => !g.Kept).ToList()) DestroyNow(g);
        objects.RemoveAll(g => g.destroyed);
        activeScene = name;
        building = true;
        build();
        building = false;
        foreach (GameObject g in Roots) Wake(g);
    }

    internal static void RequestLoad(string name, int frames)
    {
        pendingScene = name;
        pendingFrames = frames;
    }

    // A prefab is kept out of the scene: never woken, updated or found until instantiated.
    public static GameObject Prefab(GameObject root)
    {
        foreach (GameObject g in root.Subtree()) { g.inScene = false; objects.Remove(g); }
        return root;
    }

    // One frame of 1/60 s: Start where due, Update, Invokes, audio time, then destroys and scene loads.
    public static void Frame(bool press = false, bool hold = false, Vector3 mouse = default, KeyCode key = KeyCode.None, float mouseX = 0)
    {
        Time.deltaTime = 1 / 60f;
        Time.time += Time.deltaTime;
        Input.down = press;
        Input.held = press || hold;
        Input.mousePosition = mouse;
        Input.key = key;
        Input.mouseX = mouseX;

        StartDue();
        foreach (Behaviour b in Running().ToList())
            if (b.started && Runs(b)) Send(b, "Update");
        StartDue();
        foreach (MonoBehaviour m in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList())
            foreach (var i in m.invokes.Where(i => i.at <= Time.time + 1e-4f).OrderBy(i => i.at).ToList())
                if (!m.destroyed && m.invokes.Remove(i)) Send(m, i.method);
        foreach (AudioSource a in Live().OfType<AudioSource>())
            if (a.isPlaying) a.time += Time.deltaTime;

        foreach (var t in timed.Where(t => t.at <= Time.time + 1e-4f).ToList()) { timed.Remove(t); DestroyNow(t.o); }
        foreach (GameObject g in objects.Where(g => g.destroyed).ToList()) g.transform.SetParent(null, false);
        objects.RemoveAll(g => g.destroyed);
        foreach (GameObject g in objects) g.components.RemoveAll(c => c.destroyed);
        if (pendingScene != null && pendingFrames-- <= 0)
        {
            string name = pendingScene;
            pendingScene = null;
            LoadScene(name);
        }
    }

    // Delivers a contact to the behaviours of the object touched, as the physics would.
    public static void Touch(GameObject g, Collider other)
    {
        // Only the touching object's behaviours get OnTriggerEnter here; Unity's physics sends it
        // to the scripts on both objects.
        foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            if (b.live && Runs(b)) Send(b, "OnTriggerEnter", other);
    }

    internal static void Register(GameObject g)
    {
        g.inScene = true;
        objects.Add(g);
    }

    internal static IEnumerable<Component> Live() =>
        objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed);

    static IEnumerable<Behaviour> Running() => Live().OfType<Behaviour>().Where(b => b.enabled);
    static bool Runs(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

    static void StartDue()
    {
        foreach (Behaviour b in Running().Where(b => !b.started).ToList())
            if (Runs(b)) { b.started = true; Send(b, "Start"); }
    }

    // Awake, then OnEnable, for the components of active objects that are not yet awake or enabled.
    internal static void Wake(GameObject root)
    {
        if (building || !root.inScene) return;
        foreach (GameObject g in root.Subtree().ToList())
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (!g.activeInHierarchy || b.destroyed) continue;
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled && !b.live && g.activeInHierarchy && !b.destroyed) { b.live = true; Send(b, "OnEnable"); }
            }
    }

    internal static void Disable(GameObject root)
    {
        foreach (Behaviour b in root.Subtree().SelectMany(g => g.components).OfType<Behaviour>().ToList()) Disable(b);
    }

    internal static void Disable(Behaviour b)
    {
        if (b.live) { b.live = false; Send(b, "OnDisable"); }
    }

    internal static void Destroy(Object o, float t)
    {
        if (t > 0) timed.Add((Time.time + t, o));
        else DestroyNow(o);
    }

    // Gone at once; it leaves the hierarchy and the scene at the end of the frame.
    static void DestroyNow(Object o)
    {
        if (o == null) return;
        if (o is GameObject g)
        {
            Disable(g);
            foreach (GameObject x in g.Subtree().ToList())
            {
                x.components.ForEach(c => c.destroyed = true);
                x.destroyed = true;
            }
        }
        else
        {
            if (o is Behaviour b) Disable(b);
            o.destroyed = true;
        }
    }

    // A deep copy of the hierarchy; fields that point inside it point at the copy.
    internal static GameObject Clone(GameObject original)
    {
        var map = new Dictionary<Object, Object>();
        GameObject copy = CopyTree(original, null, map);
        copy.name = original.name + "(Clone)";
        foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
            for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object to)) f.SetValue(c, to);
        Wake(copy);
        return copy;
    }

    static GameObject CopyTree(GameObject o, Transform parent, Dictionary<Object, Object> map)
    {
        var g = new GameObject(o.name, o.transform is RectTransform) { tag = o.tag };
        map[o] = g;
        map[o.transform] = g.transform;
        g.transform.SetParent(parent, false);
        g.transform.localPosition = o.transform.localPosition;
        g.transform.localRotation = o.transform.localRotation;
        g.transform.localScale = o.transform.localScale;
        if (!o.activeSelf) g.SetActive(false);
        foreach (Component c in o.components.Skip(1))
        {
            Component k = c.Copy();
            map[c] = k;
            g.Attach(k);
        }
        foreach (Transform child in o.transform.children) CopyTree(child.gameObject, g.transform, map);
        return g;
    }

    internal static void Send(Component c, string name, params object[] args)
    {
        var key = (c.GetType(), name);
        if (!methods.TryGetValue(key, out MethodInfo m))
            methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        try { m?.Invoke(c, args); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
    }

    public static IEnumerable<KeyValuePair<string, object>> SavedSettings => PlayerPrefs.all;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Input
{
    internal static bool down, held;
    internal static KeyCode key;
    internal static float mouseX;
    public static Vector3 mousePosition { get; internal set; }
    /// <summary>
    /// Only button 0 is ever down in this stub; Unity also reports the right and middle buttons, 1
    /// and 2.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => button == 0 && down;
    public static bool GetMouseButton(int button) => button == 0 && held;
    public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && k == key;
    /// <summary>
    /// Every axis but "Mouse X" reads 0 here, "Mouse Y" included, which Unity fills from vertical
    /// mouse movement.
    /// </summary>
    public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : 0;
}

public static class Screen
{
    /// <summary>
    /// The height is fixed at 1920 in this stub, whereas Unity gives the current screen's height in
    /// pixels.
    /// </summary>
    public static int height => 1920;
}

public static class Application
{
    /// <summary>
    /// A fixed identifier here; Unity returns the one set in the player settings.
    /// </summary>
    public static string identifier => "com.example.balls";
    /// <summary>
    /// This stub prints the URL; Unity opens it in the device's browser or the app registered for
    /// it.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
}

// Saved settings, in memory only.
public static class PlayerPrefs
{
    internal static SortedDictionary<string, object> all = new();
    public static int GetInt(string key, int value = 0) => all.TryGetValue(key, out object v) && v is int i ? i : value;
    public static void SetInt(string key, int value) => all[key] = value;
    public static float GetFloat(string key, float value = 0) => all.TryGetValue(key, out object v) && v is float f ? f : value;
    public static void SetFloat(string key, float value) => all[key] = value;
}
