using UnityEngine;

public class AdsManager : MonoBehaviour {

    public int gamesPerAd = 3;

    /// <summary>
    /// An interstitial every gamesPerAd games, unless ads were removed.
    /// </summary>
    public void CheckShowAd()
    {
        if (PlayerPrefs.GetInt("removeAds", 0) == 1) {
            return;
        }
        if (ManagerScript.TheGameNumber % gamesPerAd == 0) {
            AdService.ShowInterstitial();
        }
    }
}
