// The engine's part: scenes "1" and "shop" built in code, with the values that the engine's inspector
// would hold (the engine loads them from scene files, which are not written). Art is a name and a colour.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Balls prices ball i at i * 50, so these four cost 0, 50, 100 and 150; the array's length
    /// sets how many balls the game and shop offer.
    /// </summary>
    public static readonly Color[] BallColors = { new Color(1, 1, 1), new Color(1, 0.5f, 0), new Color(0, 1, 0.5f), new Color(0.5f, 0, 1) };
    /// <summary>
    /// InstantiatorScript picks (CurrentLevel - 1) % 2 of these, so level 1 takes the first colour,
    /// level 2 the second and level 3 the first again.
    /// </summary>
    public static readonly Color[] BeatColors = { new Color(1, 1, 0), new Color(1, 0, 1) };
    static readonly Color grey = new Color(0.5f, 0.5f, 0.5f), red = new Color(1, 0, 0), cyan = new Color(0, 1, 1);

    public static void Register()
    {
        // A builder runs only when Engine.LoadScene gets its name; any other name throws
        // KeyNotFoundException from the builders dictionary, which Program.Run catches and answers
        // with the help text.
        Engine.RegisterScene("1", Game);
        Engine.RegisterScene("shop", Shop);
    }

    static GameObject Make(string name, GameObject parent = null, bool ui = false, bool active = true)
    {
        // The flag makes a UI object, and Shop relies on it when it casts these objects'
        // transforms to RectTransform.
        var g = new GameObject(name, ui);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        // An object made inactive here stays asleep when LoadScene wakes the roots, since Wake
        // skips components whose object is not active in the hierarchy.
        g.SetActive(active);
        return g;
    }

    // A shown or hidden mesh in the given colour, and a collider where things touch it.
    static GameObject Look(GameObject g, Color color, bool shown = true, bool collider = true)
    {
        var r = g.AddComponent<MeshRenderer>();
        r.material.color = color;
        // Program.Contact passes over any platform whose renderer is disabled, and a hidden piece
        // shows only once broken.
        r.enabled = shown;
        // Pieces and pillars are made without one, so Program.Contact's collider search on a
        // platform never lands on a piece.
        if (collider) g.AddComponent<Collider>();
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Make(name, parent, true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    // Four balls at rising prices; the first is free.
    static void Balls(GameObject g)
    {
        var balls = g.AddComponent<BallPropertiesManager>();
        // Look returns the ball object itself, so the renderer starts in the free ball's colour
        // until BallScript.Start repaints it from selectedBall.
        balls.ballRenderer = Look(g, BallColors[0]).GetComponent<MeshRenderer>();
        balls.ballProperties = new BallProperties[BallColors.Length];
        for (int i = 0; i < BallColors.Length; i++)
            balls.ballProperties[i] = new BallProperties { price = i * 50, color = BallColors[i] };
    }

    static void Colours()
    {
        // Both scenes call this, so each has its own InstantiatorScript reading CurrentLevel when
        // it wakes.
        var colours = Make("Instantiator").AddComponent<InstantiatorScript>();
        colours.levelColorDetails = new LevelColorDetails[BeatColors.Length];
        for (int i = 0; i < BeatColors.Length; i++)
            colours.levelColorDetails[i] = new LevelColorDetails { Platform_Beat_col = BeatColors[i] };
    }

    static GameObject Platform(int type)
    {
        var p = Look(Make("Platform" + type), grey);
        p.AddComponent<PlatformBeat>();
        var script = p.AddComponent<PlatformScript>();
        script.platformType = type;
        script.BrokensHolder = Make("Pieces", p).transform;
        for (int i = 0; i < 2; i++)
            Look(Make("Piece" + i, script.BrokensHolder.gameObject), grey, false, false).AddComponent<BrokenPeice>();
        script.DanHolder = Make("Dans", p).transform;
        // 2 + type % 2 gives 2 dans for types 0 and 2 and 3 for types 1 and 3;
        // DifficultyManager.GetDifficulty returns an index into these children, or -1.
        for (int i = 0; i < 2 + type % 2; i++)
            Look(Make("Dan" + i, script.DanHolder.gameObject), red).AddComponent<DanScript>();
        // The tree was made while building and is then taken out of the scene, so it never wakes
        // itself; only copies made by Engine.Clone get Awake and OnEnable.
        return Engine.Prefab(p);
    }

    static void Game()
    {
        // BallScript.Update rewrites only the camera's y, so x stays 0 and z stays -10.
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 5, -10);

        var manager = Make("Manager");
        var managerScript = manager.AddComponent<ManagerScript>();
        manager.AddComponent<SwipeRotateManager>();
        // MFD_Panel starts inactive, and MFD_buttons below is inactive too, so both must be
        // switched on before its components wake.
        var mfd = Make("MFD_Panel", manager, true, false);
        managerScript.overlayPanels = new OverlayPanels
        {
            TutorialPanel = Make("TutorialPanel", manager, true, false),
            highlightStore = Make("HighlightStore", manager, true, false),
            MFD_Panel = mfd,
        };
        managerScript.MFD_buttons = Make("MFD_buttons", mfd, true, false);

        var level = Make("Level");
        var generator = level.AddComponent<LevelGenerator>();
        var difficulty = level.AddComponent<DifficultyManager>();
        difficulty.TotalPlatforms = 12;
        difficulty.diamondFrequency = 0.5f;
        generator.cameraOffsetGeneration = -10;
        generator.RenderCount = 4;
        generator.CylindersParent = Make("Cylinders", level).transform;
        generator.PlatformsParent = Make("Platforms", level).transform;
        generator.PillarList = new();
        generator.PlatformList = new();
        generator.PlatformsToBeAdded = new();
        generator.PillarPrefab = Engine.Prefab(Look(Make("Pillar"), grey, true, false));
        var final = Look(Make("FinalPlatform"), cyan);
        // This tag is how BallScript finishes the level and how Program.Contact lands the ball on
        // the last platform instead of sending it through.
        final.tag = "Finish";
        generator.FinalPlatformPrefab = Engine.Prefab(final);
        generator.DiamondPrefab = Engine.Prefab(Look(Make("Diamond"), cyan));
        // Added once the diamond is out of the scene, so DiamondScript never wakes on the prefab,
        // only on copies.
        generator.DiamondPrefab.AddComponent<DiamondScript>();
        generator.PlatformPrefabs = new GameObject[4];
        for (int type = 0; type < 4; type++) generator.PlatformPrefabs[type] = Platform(type);

        // Program.Contact and Program.Find look the ball up by this name.
        var ball = Make("Ball", manager);
        ball.transform.localPosition = new Vector3(0, 2, 0);
        var ballScript = managerScript.ballScript = ball.AddComponent<BallScript>();
        // With the ball's world y at 2, Update puts the camera at y 5, the height it was built at.
        ballScript.cameraOffset = 3;
        // The ball turns the generator's own PlatformsParent, so one swipe turns all its children
        // together.
        ballScript.platformsParent = generator.PlatformsParent;
        Balls(ball);

        var score = Make("ScoreManager").AddComponent<ScoreManager>();
        score.scoreText = Label("Score", score.gameObject, "0");
        // The panel is an inactive root reached only through ballScript, which activates it on
        // Finish.
        var panel = ballScript.levelCompletePanel = Make("LevelCompletePanel", null, true, false);
        panel.AddComponent<LevelCompletePanelScript>().totalDiamonds = Label("TotalDiamonds", panel);
        // With 3, AdsManager asks for an interstitial when ManagerScript.TheGameNumber is 0, 3, 6
        // and so on, unless removeAds is 1.
        Make("Ads").AddComponent<AdsManager>().gamesPerAd = 3;
        Colours();

        // One object, so the beats survive scene loads with the music.
        var music = Make("Music");
        var beats = music.AddComponent<ManualBeatManager>();
        beats.audioSource = music.AddComponent<AudioSource>();
        beats.offsetTime = 0.25f;
        beats.loopTime = 0.5f;
        beats.syncTimes = new float[] { 10, 20, 30 };
        music.AddComponent<bgMusicManager>().manualBeatManager = beats;

        var fader = Make("Fader", null, true);
        fader.AddComponent<Image>();
        // UI_fader's Update, which moves the alpha, runs only after something sets enabled to
        // true, and it turns itself off again at the target.
        fader.AddComponent<UI_fader>().enabled = false;
        fader.AddComponent<SceneTransitionFader>();
        Make("Splash", null, true).AddComponent<SelfDestruct>().destroyTime = 1;
    }

    /// <summary>
    /// The label is made in the scene and at once pulled out, so it shows only when copied.
    /// </summary>
    static GameObject Notice(string name, string text) => Engine.Prefab(Label(name, null, text).gameObject);

    static void Shop()
    {
        var shop = Make("Shop").AddComponent<ShopManager>();
        var main = shop.mainCanvas = Make("MainCanvas", null, true);
        shop.freeDiamondCanvas = Make("FreeDiamondCanvas", null, true);
        shop.IAPCanvas = Make("IAPCanvas", null, true);
        shop.DonationCanvas = Make("DonationCanvas", null, true);
        var thanksCanvas = shop.ThanksCanvas = Make("ThanksCanvas", null, true);
        shop.Above13Canvas = Make("Above13Canvas", null, true);
        // main was made with the UI flag, so this cast holds, as does the one on thanksCanvas
        // below.
        shop.shopCanvas = (RectTransform)main.transform;
        shop.ballNumber = Label("BallNumber", main);
        shop.lockCube = Make("LockCube", main);
        shop.ballPrice = Label("BallPrice", main);
        shop.ballPriceObject = shop.ballPrice.gameObject;
        shop.indicatorImage = Make("Indicator", main, true).AddComponent<Image>();
        shop.SelectButtonImage = Make("SelectButton", main, true).AddComponent<Image>();
        shop.diamondsYouHave = Label("DiamondsYouHave", main);
        shop.diamondsYouHave2 = Label("DiamondsYouHave2", shop.freeDiamondCanvas);
        shop.UnlockPs = Make("UnlockParticles", main).AddComponent<ParticleSystem>();
        shop.IndicatorSprites = new[] { new Sprite("Selected"), new Sprite("Unlocked"), new Sprite("Locked") };
        shop.selectSprite = new Sprite("Select");
        shop.unlockSprite = new Sprite("Unlock");
        shop.Notif_notEnough = Notice("NotEnough", "NOT ENOUGH DIAMONDS");
        // Added to the prefab, so it is copied with every copy of the notice.
        shop.Notif_notEnough.AddComponent<SelfDestruct>().destroyTime = 2;
        // Preview gets its own renderer, collider and the same four prices and colours as the
        // game's ball.
        Balls(Make("Preview"));
        // RemoveAdsManager and IAPManager share the object IAP, so the command click IAP
        // Buy_PRODUCT_REMOVE_ADS reaches IAPManager's method.
        Make("IAP").AddComponent<RemoveAdsManager>().gameObject.AddComponent<IAPManager>();

        var thanks = thanksCanvas.AddComponent<ThanksDonationScript>();
        thanks.canvas_ = (RectTransform)thanksCanvas.transform;
        thanks.ClaimRewardButton = Make("Claim", thanksCanvas, true);
        // Back starts inactive while Claim starts active.
        thanks.BackButton = Make("Back", thanksCanvas, true, false);
        thanks.DonationDiscription = new GameObject[4];
        // gifts[i] follows IAPManager's donationType i: 0 for ads removed alone, then 200, 500 and
        // 1000 diamonds.
        string[] gifts = { "no ads", "no ads and 200 diamonds", "no ads and 500 diamonds", "no ads and 1000 diamonds" };
        for (int i = 0; i < 4; i++)
            thanks.DonationDiscription[i] = Label("Description" + i, thanksCanvas, "Thank you for your donation: " + gifts[i]).gameObject;
        thanks.diamonds1K = Notice("DiamondsNotice", "DIAMONDS ADDED");
        thanks.RemovedAds = Notice("AdsNotice", "ADS REMOVED");
        Colours();
    }
}
