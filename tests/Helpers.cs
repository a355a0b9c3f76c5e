/*
 * Give every test a common base: the constructor returns the engine, scenes, store and the game's
 * static counters to a first-launch state, and the helpers send commands through Program and read
 * back objects, texts and prefs. xUnit builds a new instance for each test, so this reset runs
 * before each one; parallel runs are turned off because all this state is static.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new process would: the example's scenes, nothing saved, the store refusing.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
        Store.pays = false;
        Store.asked.Clear();
        AdService.interstitialsShown = 0;
        ScoreManager.currentScore = 0;
        DiamondCounter.diamondsCollected = 0;
        ShopManager.MainSceneLoaded = false;
        ShopManager.canvasToEnable = "";
    }

    // The example's commands; each must be taken.
    protected static void Run(params string[] lines)
    {
        // Program.Run returns an empty string when it accepts a line, so any other reply fails the
        // test.
        foreach (string line in lines) Assert.Equal("", Program.Run(line));
    }

    protected static void Start(string scene = "1") => Run("load " + scene, "frames 1");
    protected static GameObject Find(string name) => Program.Find(name);
    protected static string Shown(params string[] names) => string.Join(" ", names.Where(n => Find(n) != null));
    protected static string Text(string name) => Find(name).GetComponent<Text>().text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key, 0);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
    protected static BallScript Ball => Find("Ball").GetComponent<BallScript>();
    /// <summary>
    /// Only platforms on active objects count, as GetComponentsInChildren skips inactive ones.
    /// </summary>
    protected static PlatformScript[] Platforms => Find("Platforms").GetComponentsInChildren<PlatformScript>();

    // Falls through platforms until the command (hit or gem) finds its target.
    protected static void PassUntil(string command)
    {
        while (Program.Run(command) != "") Run("pass");
    }

    protected static void Die()
    {
        Run("frames 10");
        PassUntil("hit");
        Assert.True(Ball.DeadState);
    }

    protected static void CompleteLevel()
    {
        Run("frames 10");
        while (!Ball.LevelCompleteState) Run("pass");
    }
}
