/*
 * Check the shop scene through clicks on its Shop, IAP and ThanksCanvas handlers: which canvas
 * opens, browsing and unlocking balls with diamonds, the age check before donations, and store
 * purchases. The shop is reached as a player would reach it, from scene 1, and after each click
 * the tests read back canvases, sprites, texts and prefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Play
{
    static readonly string[] canvases = { "MainCanvas", "FreeDiamondCanvas", "IAPCanvas", "DonationCanvas", "ThanksCanvas", "Above13Canvas" };
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;

    /// <summary>
    /// Scene 1 runs a frame before the canvas is chosen and the shop is loaded; the first test
    /// shows that a shop loaded without it sends the player back to scene 1.
    /// </summary>
    static void OpenShop(string canvas = "")
    {
        Start();
        ShopManager.canvasToEnable = canvas;
        Start("shop");
    }

    [Fact]
    public void ShopOpensOnTheCanvasAskedForWithTheFirstBallFree()
    {
        Start("shop");
        Run("frames 1");
        Assert.Equal("1", Scene);

        OpenShop();
        // The first ball counts as selected even though its pref b_id_0 is still unset.
        Assert.Equal(("shop", "MainCanvas", 0, "Selected"), (Scene, Shown(canvases), Pref("b_id_0"), Sprite("Indicator")));
        OpenShop("IAP");
        Assert.Equal("IAPCanvas", Shown(canvases));
        OpenShop("no such canvas");
        // An unknown canvas name leaves all six canvases showing.
        Assert.Equal(string.Join(" ", canvases), Shown(canvases));
    }

    [Fact]
    public void BrowsingWrapsRoundAndShowsEachBall()
    {
        OpenShop();
        Run("click Shop _NextButton");
        Assert.Equal(("2", " x 50", "Locked", "Unlock", "LockCube"), (Text("BallNumber"), Text("BallPrice"), Sprite("Indicator"), Sprite("SelectButton"), Shown("LockCube")));
        Assert.Equal(Scenes.BallColors[1], Find("Preview").GetComponent<MeshRenderer>().material.color);
        // Going back twice from ball 2 wraps past ball 1 to ball 4, the last; Next from 4 returns
        // to ball 1, which shows no lock or price.
        Run("click Shop _PreviousButton", "click Shop _PreviousButton");
        Assert.Equal("4", Text("BallNumber"));
        Run("click Shop _NextButton");
        Assert.Equal(("1", "", "YOU HAVE   0  `"), (Text("BallNumber"), Shown("LockCube", "BallPrice"), Text("DiamondsYouHave")));
    }

    [Fact]
    public void DiamondsUnlockABallThatThenBecomesTheGamesBall()
    {
        Run("set diamonds 60");
        OpenShop();
        // Ball 2 costs 50, so 60 diamonds leave 10, and b_id_1 becomes 1.
        Run("click Shop _NextButton", "click Shop _Select_Unlock_Button");
        Assert.Equal((1, 10, "Select"), (Pref("b_id_1"), Pref("diamonds"), Sprite("SelectButton")));
        Assert.True(Find("UnlockParticles").GetComponent<ParticleSystem>().isPlaying);

        Run("click Shop _NextButton", "click Shop _Select_Unlock_Button");
        // With 10 diamonds, ball 3 brings up the NotEnough notice; reading back the default 2
        // shows b_id_2 was never written.
        Assert.Equal(("NotEnough(Clone)", 2, 10), (Shown("NotEnough(Clone)"), PlayerPrefs.GetInt("b_id_2", 2), Pref("diamonds")));

        Run("click Shop _PreviousButton", "click Shop _Select_Unlock_Button");
        // Selecting the unlocked ball 2 saves its index, 1, and b_id_0 is now written as 1.
        Assert.Equal((1, 1), (Pref("selectedBall"), Pref("b_id_0")));
        Run("click Shop _BackButton", "frames 1");
        Assert.Equal("1", Scene);
        Assert.Equal(Scenes.BallColors[1], Find("Ball").GetComponent<MeshRenderer>().material.color);
    }

    [Fact]
    public void DonateAsksForAgeFirst()
    {
        OpenShop();
        Run("click Shop _DonateButton");
        Assert.Equal("Above13Canvas", Shown(canvases));
        Run("click Shop _GoBackToShop");
        Assert.Equal("MainCanvas", Shown(canvases));
        Run("set above13 1", "click Shop _DonateButton");
        Assert.Equal("DonationCanvas", Shown(canvases));
    }

    [Fact]
    public void PurchasesGoToTheStoreAndOnlyAPaidOneRewards()
    {
        OpenShop();
        Run("click IAP _Buy_PRODUCT_REMOVE_ADS", "click IAP _Buy_PRODUCT_REMOVE_ADS_200D",
            "click IAP _Buy_PRODUCT_REMOVE_ADS_500D", "click IAP _Buy_PRODUCT_REMOVE_ADS_1000D");
        Assert.Equal(new[] { "remove_ads", "remove_ads_200d", "remove_ads_500d", "remove_ads_1000d" }, Store.asked);
        // Each refused purchase still asks the store but changes no pref and leaves the main
        // canvas showing.
        Assert.Equal((0, 0, "MainCanvas"), (Pref("removeAds"), Pref("diamonds"), Shown(canvases)));

        Store.pays = true;
        Run("click IAP _Buy_PRODUCT_REMOVE_ADS_500D");
        Assert.Equal((1, 500, "ThanksCanvas"), (Pref("removeAds"), Pref("diamonds"), Shown(canvases)));
    }

    [Fact]
    public void ThanksShowsTheDonationAndClaimsOnce()
    {
        OpenShop();
        Store.pays = true;
        Run("click IAP _Buy_PRODUCT_REMOVE_ADS_1000D");
        Assert.Equal("Description3", Shown("Description0", "Description1", "Description2", "Description3"));
        Assert.Contains("1000", Text("Description3"));
        Run("click ThanksCanvas _ClaimReward");
        // Claiming shows both notices and Back while the Claim button disappears, so the reward
        // can be taken once.
        Assert.Equal("DiamondsNotice(Clone) AdsNotice(Clone) Back", Shown("DiamondsNotice(Clone)", "AdsNotice(Clone)", "Claim", "Back"));
    }
}
