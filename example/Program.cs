// The engine's part, done by a console program: it loads scene "1", then reads commands from standard
// input, one a line, and runs frames at 60 a second of game time on a 1080 x 1920 screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Help = "commands: frames N | tap X Y | swipe DX N | key K | click OBJECT METHOD | load NAME | set KEY VALUE | pass | hit | gem | show";

    // The first scene is "1", or the one named.
    public static void Main(string[] args)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(args.FirstOrDefault() ?? "1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output != "") Console.WriteLine(output);
        }
    }

    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); return "";
                case "tap": Engine.Frame(press: true, mouse: new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0)); return "";
                case "swipe": for (int i = int.Parse(w[2]); i > 0; i--) Engine.Frame(hold: true, mouseX: float.Parse(w[1])); return "";
                case "key": Engine.Frame(key: Enum.Parse<KeyCode>(w[1], true)); return "";
                case "click": return Click(w[1], w[2]);
                case "load": Engine.LoadScene(w[1]); return "";
                // A saved setting that parts outside this code write (a value with a point is a float).
                case "set":
                    if (w[2].Contains('.')) PlayerPrefs.SetFloat(w[1], float.Parse(w[2]));
                    else PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                    return "";
                case "pass": case "hit": case "gem": return Contact(w[0]);
                case "show": return Show();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is KeyNotFoundException) { }
        return Help;
    }

    // The active objects, parents before their children.
    static IEnumerable<GameObject> Active(IEnumerable<GameObject> objects) =>
        objects.Where(g => g != null && g.activeSelf).SelectMany(g => new[] { g }.Concat(Active(Children(g))));

    static IEnumerable<GameObject> Children(GameObject g) =>
        Enumerable.Range(0, g.transform.childCount).Select(i => g.transform.GetChild(i).gameObject);

    public static GameObject Find(string name) => Active(Engine.Roots).FirstOrDefault(g => g.name == name);

    // A UI button: the public method of a component on the active object named so.
    static string Click(string name, string method)
    {
        GameObject g = Find(name);
        foreach (MonoBehaviour c in g?.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == g) ?? new MonoBehaviour[0])
            if (c.GetType().GetMethod(method, Type.EmptyTypes) is var m && m != null)
            {
                m.Invoke(c, null);
                Engine.Frame();
                return "";
            }
        return $"no button {method} on an active object named {name}";
    }

    // The physics' part: the ball falls through the next unbroken platform below it (or lands on the
    // final one), or drops onto it and touches its dan or its diamond.
    static string Contact(string kind)
    {
        GameObject ball = Find("Ball");
        if (ball == null) return "no ball in this scene";
        Vector3 at = ball.transform.position;
        GameObject next = Active(Engine.Roots)
            .Where(g => g.transform.position.y < at.y && (g.CompareTag("Finish") || g.GetComponent<PlatformScript>() != null && g.GetComponent<MeshRenderer>().enabled))
            .OrderByDescending(g => g.transform.position.y).FirstOrDefault();
        if (next == null) return "no platform below the ball";
        Collider touched = kind == "pass" ? next.GetComponent<Collider>()
            : next.GetComponentsInChildren<Collider>().FirstOrDefault(c => kind == "hit" ? c.GetComponent<DanScript>() != null : c.GetComponent<DiamondScript>() != null);
        if (touched == null) return $"no {(kind == "hit" ? "dan" : "diamond")} on the next platform";
        bool through = kind == "pass" && !next.CompareTag("Finish");
        ball.transform.position = new Vector3(at.x, next.transform.position.y + (through ? -0.5f : 0.5f), at.z);
        Engine.Touch(ball, touched);
        Engine.Frame();
        return "";
    }

    // The screen in words.
    static string Show()
    {
        var s = new StringBuilder($"scene {SceneManager.GetActiveScene().name} at {Time.time:0.00} s\n");
        foreach (GameObject g in Engine.Roots) Describe(g, "", s);
        s.Append("saved: " + string.Join(", ", Engine.SavedSettings.Select(p => $"{p.Key}={p.Value}")));
        s.Append($"\nlistener volume {AudioListener.volume:0.##}");
        return s.ToString();
    }

    static void Describe(GameObject g, string indent, StringBuilder s)
    {
        if (g == null || !g.activeSelf) return;
        Transform t = g.transform;
        s.Append($"{indent}{g.name} {t.position} y {t.localRotation.eulerAngles.y:0.#}");
        if (t.localScale.x != 1) s.Append($" scale {t.localScale.x:0.##}");
        if (g.GetComponent<Text>() is Text text) s.Append($" text \"{text.text}\"");
        if (g.GetComponent<Image>() is Image image) s.Append(image.sprite != null ? $" sprite {image.sprite.name}" : $" colour {image.color}");
        if (g.GetComponent<MeshRenderer>() is MeshRenderer r) s.Append(r.enabled ? $" shows {r.material.color}" : " hidden");
        if (g.GetComponent<ParticleSystem>() is ParticleSystem p && p.isPlaying) s.Append(" particles playing");
        if (g.GetComponent<AudioSource>() is AudioSource a) s.Append($" music {(a.isPlaying ? "playing" : "stopped")} at {a.time:0.00} s, volume {a.volume:0.##}");
        s.Append('\n');
        foreach (GameObject child in Children(g)) Describe(child, indent + "  ", s);
    }
}
