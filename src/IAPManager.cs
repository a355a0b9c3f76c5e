using UnityEngine;
using UnityEngine.SceneManagement;

public class IAPManager : MonoBehaviour {

    public void Buy_PRODUCT_REMOVE_ADS()
    {
        Buy("remove_ads", 0, 0);
    }

    public void Buy_PRODUCT_REMOVE_ADS_200D()
    {
        Buy("remove_ads_200d", 200, 1);
    }

    public void Buy_PRODUCT_REMOVE_ADS_500D()
    {
        Buy("remove_ads_500d", 500, 2);
    }

    public void Buy_PRODUCT_REMOVE_ADS_1000D()
    {
        Buy("remove_ads_1000d", 1000, 3);
    }

    /// <summary>
    /// Every product removes ads. A paid one adds its diamonds and reloads the shop on the thanks
    /// canvas; a refused one changes nothing.
    /// </summary>
    void Buy(string productId, int diamonds, int donationType)
    {
        if (!Store.Purchase(productId)) {
            return;
        }
        PlayerPrefs.SetInt("removeAds", 1);
        PlayerPrefs.SetInt("diamonds", PlayerPrefs.GetInt("diamonds", 0) + diamonds);
        ThanksDonationScript.donationType = donationType;
        ShopManager.canvasToEnable = "thanks";
        SceneManager.LoadScene("shop");
    }
}
