// Stand-in for the Unity engine, not the engine: objects, components and the transform hierarchy,
// with only what the game's scripts call. The lifecycle and scenes are run by Engine.cs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    static bool Gone(Object o) => o is null || o.destroyed;
    // A destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Gone(a) && Gone(b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object o, float t = 0) => Engine.Destroy(o, t);
    public static void DestroyObject(Object o) => Engine.Destroy(o, 0);
    public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).kept = true;
    /// <summary>
    /// Only a GameObject can be cloned here: the original is cast to GameObject, so a component
    /// throws InvalidCastException, whereas Unity's Instantiate also takes a component, clones its
    /// whole object and returns the copy's component.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original);
    public static T[] FindObjectsOfType<T>() => Engine.Live().OfType<T>().ToArray();
    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public Transform transform;
    public string tag = "Untagged";
    internal List<Component> components = new();
    internal bool kept, inScene;
    public bool activeSelf { get; private set; } = true;

    // ui: the object gets a RectTransform, as UI objects do.
    public GameObject(string name = "GameObject", bool ui = false)
    {
        this.name = name;
        Attach(transform = ui ? new RectTransform() : new Transform());
        Engine.Register(this);
    }

    public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    internal bool Kept => kept || transform.parent != null && transform.parent.gameObject.Kept;

    internal void Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        Attach(c);
        Engine.Wake(this);
        return c;
    }

    public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

    // Active objects only, this one included.
    public T[] GetComponentsInChildren<T>() =>
        Subtree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();

    internal IEnumerable<GameObject> Subtree() =>
        new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Subtree()));

    public void SetActive(bool value)
    {
        if (activeSelf == value) return;
        if (!value) Engine.Disable(this);
        activeSelf = value;
        if (value) Engine.Wake(this);
    }

    public bool CompareTag(string t) => tag == t;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public bool CompareTag(string t) => gameObject.CompareTag(t);
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

    internal Component Copy()
    {
        Component c = (Component)MemberwiseClone();
        c.Cloned();
        return c;
    }
    internal virtual void Cloned() { }
}

public class Behaviour : Component
{
    bool on = true;
    internal bool awoken, live, started;

    public bool enabled
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            if (value) Engine.Wake(gameObject);
            else Engine.Disable(this);
        }
    }

    internal override void Cloned() => awoken = live = started = false;
}

public class MonoBehaviour : Behaviour
{
    internal List<(float at, string method)> invokes = new();

    public void Invoke(string method, float time) => invokes.Add((Time.time + time, method));
    public void CancelInvoke() => invokes.Clear();
    public void CancelInvoke(string method) => invokes.RemoveAll(i => i.method == method);

    internal override void Cloned()
    {
        base.Cloned();
        invokes = new();
    }
}

public class Transform : Component
{
    Transform parentT;
    internal List<Transform> children = new();
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = Vector3.one;

    public Transform parent => parentT;
    public int childCount => children.Count;
    /// <summary>
    /// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity throws
    /// its own UnityException for a child out of bounds.
    /// </summary>
    public Transform GetChild(int index) => children[index];

    // The parent's rotation and scale are not applied.
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform p) => SetParent(p, true);

    public void SetParent(Transform p, bool worldPositionStays)
    {
        Vector3 world = position;
        parentT?.children.Remove(this);
        parentT = p;
        p?.children.Add(this);
        if (worldPositionStays) position = world;
    }
}

public class RectTransform : Transform { }
