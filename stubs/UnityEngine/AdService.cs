// Stand-in for the ad service, not the service: it shows nothing, and prints and counts the
// interstitials asked for.
using System;

public static class AdService
{
    public static int interstitialsShown;

    public static void ShowInterstitial()
    {
        interstitialsShown++;
        Console.WriteLine("ad service: interstitial shown");
    }
}
