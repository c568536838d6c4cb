// Stand-in for the AppLovin SDK: no ad network can be reached here. An ad is ready after its preload or
// load once the SDK is initialized; showing it uses it up.
using UnityEngine;

public static class AppLovin
{
    static bool initialized, interstitialReady, incentReady;

    public static void InitializeSdk()
    {
        initialized = true;
    }

    public static void PreloadInterstitial()
    {
        interstitialReady |= initialized;
    }

    public static bool HasPreloadedInterstitial()
    {
        return interstitialReady;
    }

    public static void ShowInterstitial()
    {
        if (interstitialReady)
            Debug.Log("AppLovin interstitial shown");
        interstitialReady = false;
    }

    public static void LoadRewardedInterstitial()
    {
        incentReady |= initialized;
    }

    public static bool IsIncentInterstitialReady()
    {
        return incentReady;
    }

    public static void ShowRewardedInterstitial()
    {
        if (incentReady)
            Debug.Log("AppLovin incentivised interstitial shown");
        incentReady = false;
    }
}
