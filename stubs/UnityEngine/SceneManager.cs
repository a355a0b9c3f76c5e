// Stand-in for the Unity engine, not the engine: scene loads, which Engine applies at the end of a frame.

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    // Applies at the end of this frame.
    public static void LoadScene(string name) => Engine.RequestLoad(name, 0);
    // Applies at the end of the next frame.
    public static void LoadSceneAsync(string name) => Engine.RequestLoad(name, 1);
}
