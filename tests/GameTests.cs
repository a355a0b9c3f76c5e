/*
 * Drive the game through Program's text commands and check what a player would see: which panels
 * show, how the level is built, what breaks, scores and pays, and how music, beats, fades and
 * scene loads follow the frame count. Each test inherits a first-launch state from Play, and `set`
 * commands seed prefs before Start loads scene 1. Frame counts are exact: Start runs one frame
 * itself, so "frames 59" after it checks the state after the 60th frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play
{
    static readonly string[] panels = { "TutorialPanel", "HighlightStore", "MFD_Panel", "MFD_buttons" };

    [Fact]
    public void NewGameCountsAndShowsItsPanels()
    {
        // A saved volume of 5.0 is expected to reach the listener as 0.5.
        Run("set _volume 5.0");
        Start();
        // Start counts one game, so from nothing saved this is game 1, and the later Starts after
        // setting 19 and 24 play games 20 and 25.
        Assert.Equal(1, Pref("TheGameNo"));
        Assert.Equal(0.5f, AudioListener.volume);
        Run("frames 10");
        Assert.Equal("TutorialPanel", Shown(panels));
        // Passing the first platform hides the tutorial.
        Run("pass");
        Assert.Equal("", Shown(panels));

        Run("set TheGameNo 19");
        Start();
        Assert.Equal("HighlightStore", Shown(panels));
        Run("set TheGameNo 24");
        Start();
        // With Start's own frame, the rate panel is up after 60 frames and its buttons join it one
        // frame later.
        Run("frames 59");
        Assert.Equal("MFD_Panel", Shown(panels));
        Run("frames 1");
        Assert.Equal("MFD_Panel MFD_buttons", Shown(panels));
    }

    [Fact]
    public void LevelGrowsAsTheCameraDescends()
    {
        Start();
        // Two frames in, no platform is built yet; the third frame places the first one, of type
        // 3, turned 55 degrees.
        Run("frames 1");
        Assert.Empty(Platforms);
        Run("frames 1");
        Transform first = Platforms.Single().transform;
        Assert.Equal((3, 55f), (first.GetComponent<PlatformScript>().platformType, first.localRotation.eulerAngles.y));

        // Each step is reset when it is placed, reused or not; level 1 admits only the first dan, or none.
        var steps = new Dictionary<float, Transform>();
        while (!Ball.LevelCompleteState)
        {
            // Heights already recorded are skipped, so a platform is checked only at the height
            // where it was just placed, not again while it waits there.
            foreach (PlatformScript p in Platforms.Where(p => !steps.ContainsKey(p.transform.position.y)))
            {
                Assert.True(p.GetComponent<MeshRenderer>().enabled);
                Assert.All(p.BrokensHolder.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
                Assert.All(p.GetComponentsInChildren<Collider>(), c => Assert.True(c.enabled));
                Assert.All(p.DanHolder.GetComponentsInChildren<DanScript>(), d => Assert.Equal("Dan0", d.gameObject.name));
                Assert.InRange(p.GetComponentsInChildren<DiamondScript>().Length, 0, 1);
                steps[p.transform.position.y] = p.transform;
            }
            Run("pass");
        }
        // TotalPlatforms (12) steps from 0 down, then the final platform. A platform comes back
        // into the pool RenderCount (4) generations after it was used.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => i * -2f), steps.Keys.OrderByDescending(y => y));
        Assert.Equal(-24, Find("FinalPlatform(Clone)").transform.position.y);
        // The dictionary maps heights to transforms, so a transform under two or more heights was
        // reused; its highest and lowest uses must lie at least 10 units, five steps, apart.
        var reused = steps.GroupBy(s => s.Value).Where(g => g.Count() > 1).ToList();
        Assert.NotEmpty(reused);
        Assert.All(reused, g => Assert.True(g.Max(s => s.Key) - g.Min(s => s.Key) >= 10));
    }

    [Fact]
    public void SwipeTurnsTheTowerUnlessLocked()
    {
        Start();
        Transform tower = Find("Platforms").transform;
        Run("swipe 3 10", "frames 1", "swipe 3 2");
        // The tower ends 24 degrees below zero, read back wrapped into 0 to 360 as 336, to three
        // decimals.
        Assert.Equal(336, tower.localRotation.eulerAngles.y, 3);

        // Game 20, whose HighlightStore panel the first test checks, leaves the tower at 0 after
        // the swipe.
        Run("set TheGameNo 19");
        Start();
        Run("swipe 3 10");
        Assert.Equal(0, Find("Platforms").transform.localRotation.eulerAngles.y);
    }

    [Fact]
    public void FallingBreaksScoresCollectsAndCompletes()
    {
        Run("set CurrentLevel 3", "set diamonds 4");
        Start();
        Run("frames 10");
        PlatformScript first = Platforms[0];
        Run("pass");
        // After one pass the first platform's mesh is hidden, its broken pieces take the first
        // ball's color, as no other ball is selected, and its colliders are off.
        Assert.False(first.GetComponent<MeshRenderer>().enabled);
        Assert.All(first.BrokensHolder.GetComponentsInChildren<MeshRenderer>(), r => Assert.Equal(Scenes.BallColors[0], r.material.color));
        Assert.All(first.GetComponentsInChildren<Collider>(), c => Assert.False(c.enabled));
        // Passing one platform at level 3 is expected to score 3.
        Assert.Equal("3", Text("Score"));

        PassUntil("gem");
        Assert.Equal(1, DiamondCounter.diamondsCollected);
        CompleteLevel();
        // Completing raises the level to 4, banks the collected diamond, 4 + 1 = 5, shown as "  x
        // 5", and resets the counter.
        Assert.Equal((4, 5, "  x 5", 0), (Pref("CurrentLevel"), Pref("diamonds"), Text("TotalDiamonds"), DiamondCounter.diamondsCollected));
    }

    [Fact]
    public void TapInTheBottomThirdRestartsAfterDeath()
    {
        Start();
        // Lowered here so the test can check that the restart brings the music back to full
        // volume.
        bgMusicManager.Instance.SetVolume(0.5f);
        Die();
        // The first tap comes before 20 frames have passed since death and the second is above the
        // bottom third, so neither restarts.
        Run("tap 540 100", "frames 20", "tap 540 1000", "frames 2");
        Assert.True(Ball.DeadState);
        // A tap in the bottom third after the wait starts game 2 within 60 frames, with the score
        // back at 0.
        Run("tap 540 100", "frames 60");
        Assert.Equal(2, Pref("TheGameNo"));
        Assert.False(Ball.DeadState);
        Assert.Equal(0, ScoreManager.currentScore);
        Assert.Equal(1, Find("Music").GetComponent<AudioSource>().volume);
        // Game 2 is not a third game, so no interstitial is shown.
        Assert.Equal(0, AdService.interstitialsShown);

        // Game 3 of every 3 shows an ad; game 6 would too, but ads were removed.
        Run("set TheGameNo 2");
        Start();
        Die();
        Run("frames 20", "tap 540 100");
        Assert.Equal(1, AdService.interstitialsShown);
        Run("set TheGameNo 5", "set removeAds 1");
        Start();
        Die();
        Run("frames 20", "tap 540 100");
        Assert.Equal(1, AdService.interstitialsShown);
    }

    [Fact]
    public void NextLevelFadesTheMusicAndRestartsTheBeats()
    {
        Start();
        CompleteLevel();
        // The tap after the completed level starts a music fade; one frame later the music still
        // plays, below full volume.
        Run("frames 150", "tap 540 100", "frames 1");
        AudioSource music = Find("Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.volume < 1);
        Run("frames 60");
        // 60 frames on, scene 1 is loaded again as game 2 and the music has stopped with its
        // volume restored to 1; it plays again within the following 60 frames.
        Assert.Equal(("1", 2, false, 1f), (Scene, Pref("TheGameNo"), music.isPlaying, music.volume));
        Run("frames 60");
        Assert.True(music.isPlaying);
        // Key C starts another game, 3, within 2 frames.
        Run("key C", "frames 2");
        Assert.Equal(3, Pref("TheGameNo"));
    }

    [Fact]
    public void BeatsFlashPlatformsAndPulseDans()
    {
        Run("set CurrentLevel 2");
        Start();
        // With Start's frame, the music is still silent after 119 frames and playing by 121.
        Run("frames 118");
        AudioSource music = Find("Music").GetComponent<AudioSource>();
        Assert.False(music.isPlaying);
        Run("frames 2");
        Assert.True(music.isPlaying);
        Run("frames 15");
        MeshRenderer platform = Platforms[0].GetComponent<MeshRenderer>();
        Transform dan = Object.FindObjectsOfType<DanScript>().First().transform;
        // 15 frames into the music a beat flashes the platforms in level 2's beat color, index 1,
        // and scales the dans to 1.3; 14 frames later both have faded, and 16 frames after that,
        // 30 frames after the first beat, the flash is back.
        Assert.Equal(Scenes.BeatColors[1], platform.material.color);
        Assert.Equal(1.3f, dan.localScale.x, 3);
        Run("frames 14");
        Assert.True(platform.material.color.r < 0.65f && dan.localScale.x < 1.1f);
        Run("frames 16");
        Assert.Equal(Scenes.BeatColors[1], platform.material.color);

        // The music cycle has ended after these 7440 frames and restarts within 60 more.
        Run("frames 7440");
        Assert.False(music.isPlaying);
        Run("frames 60");
        Assert.True(music.isPlaying);
        // The sync point at 10 s fires again in the second cycle.
        Run("frames 555");
        Assert.True(platform.material.color.r > 0.9f);
    }

    [Fact]
    public void OneMusicPlayerSurvivesLoadsAndFades()
    {
        Start();
        GameObject music = Find("Music");
        Run("load 1", "frames 1", "load shop", "frames 1");
        // Loading scene 1 and then the shop keeps the same Music object and leaves a single
        // manager.
        Assert.Same(music, Object.FindObjectsOfType<bgMusicManager>().Single().gameObject);
        bgMusicManager.Instance.SetVolume(0.2f);
        Run("frames 5");
        // SetVolume fades toward 0.2: partway after 5 frames, exact after 65.
        Assert.InRange(music.GetComponent<AudioSource>().volume, 0.3f, 0.9f);
        Run("frames 60");
        Assert.Equal(0.2f, music.GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void RatePanelGivesDiamondsForAReview()
    {
        var output = new StringWriter();
        // Console output is captured to read the URL the game opens.
        System.Console.SetOut(output);
        Run("set TheGameNo 24");
        Start();
        // Game 25 shows its rate panel at 60 frames; the review button opens this app's store
        // page.
        Run("frames 60", "click Manager _MFD_GiveReview", "frames 1");
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=" + Application.identifier, output.ToString());
        // A review pays 50 diamonds, and the game count moves on to 26.
        Assert.Equal((50, 26), (Pref("diamonds"), Pref("TheGameNo")));

        Run("set TheGameNo 24");
        Start();
        Run("click Manager _MFD_Close", "frames 1");
        // Closing from game 25 also reaches game 26 but leaves the diamonds at the 50 already
        // saved, so it pays nothing.
        Assert.Equal((50, 26), (Pref("diamonds"), Pref("TheGameNo")));
    }

    [Fact]
    public void SceneFadesIn()
    {
        Start();
        Image fader = Find("Fader").GetComponent<Image>();
        // The fader starts almost opaque, is about half clear after 30 frames, and is fully clear
        // after 61, when it disables itself.
        Assert.InRange(fader.color.a, 0.95f, 1);
        Run("frames 29");
        Assert.InRange(fader.color.a, 0.45f, 0.55f);
        Run("frames 31");
        Assert.Equal(0, fader.color.a);
        Assert.False(fader.GetComponent<UI_fader>().enabled);
    }

    [Fact]
    public void SplashDestroysItselfAfterItsTime()
    {
        Start();
        Run("frames 59");
        // Still there after 60 frames, Start's included, and destroyed by the 61st.
        Assert.NotNull(Find("Splash"));
        Run("frames 1");
        Assert.Null(Find("Splash"));
    }
}
