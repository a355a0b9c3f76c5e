// Stand-in for the Unity engine, not the engine: the built-in components that the game's scripts
// use, with their state only. Nothing is drawn, simulated or heard.

namespace UnityEngine;

public class Material
{
    public Color color;
}

public class MeshRenderer : Component
{
    public bool enabled = true;
    public Material material = new();
    // Each copy has its own material.
    internal override void Cloned() => material = new Material { color = material.color };
}

public class Collider : Component
{
    public bool enabled = true;
}

public class Camera : Behaviour
{
    public static Camera main => FindObjectOfType<Camera>();
}

public class AudioSource : Component
{
    public float volume = 1, time;
    public bool isPlaying;
    public void Play() { time = 0; isPlaying = true; }
    public void Stop() => isPlaying = false;
}

public static class AudioListener
{
    public static float volume = 1;
}

public class ParticleSystem : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class Sprite : Object
{
    public Sprite(string name) { this.name = name; }
}
