// Stand-in for the Unity engine, not the engine: the UI components, with their state only.

namespace UnityEngine.UI;

public class Text : Behaviour
{
    public string text = "";
}

public class Image : Behaviour
{
    public Color color = new Color(1, 1, 1);
    public Sprite sprite;
}
