/*
 * Checks the ad, link, analytics and billing scripts by the text they print. Each test starts a
 * scene, calls script methods by name through Run, and matches the returned output, which holds
 * only what was printed since the previous Run. FreshSdks clears the ad SDKs' static fields during
 * a test so that a network looks uninitialized. This is how the fallback and rewarded-video tests
 * make one network fail.
 */
using System;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdsTests : Play
{
    [Fact]
    public void StartUpRequestsEveryNetwork()
    {
        Start("GamePlay");
        // The returned text also holds what the scene printed while starting. So the banner, AdMob
        // load and Unity Ads lines may come from start-up rather than from ShowChartBoost.
        string shown = Run("AdsManager.ShowChartBoost");
        Assert.Contains("AdMob banner shown", shown);
        Assert.Contains("Interstitialload success", shown);
        Assert.Contains("Unity Ads initialized", shown);
        Assert.Contains("Chartboost interstitial shown", shown);
        Assert.True(AppLovin.HasPreloadedInterstitial());
    }

    [Fact]
    public void RemovedAdsShowNoneButRewardedVideoStillStarts()
    {
        // Set before Start so the scene loads with ads removed, and none of the five show calls
        // prints a network's name.
        PlayerPrefs.SetInt("remove_ads", 1);
        Start("GamePlay");
        string shown = Run("AdsManager.ShowInterstitial", "AdsManager.ShowAppLovin", "AdsManager.ShowChartBoost",
            "AdsManager.ShowUnityAd", "AdsManager.ShowBanner");
        Assert.DoesNotContain("AdMob", shown);
        Assert.DoesNotContain("AppLovin", shown);
        Assert.DoesNotContain("Chartboost", shown);
        Assert.DoesNotContain("Unity Ads", shown);

        // Setting RewardedVideoActive lets InitAllAds start Unity Ads while remove_ads is still 1.
        // Run with no commands returns just what that call printed.
        Script<AdsManager>().RewardedVideoActive = true;
        Script<AdsManager>().InitAllAds();
        Assert.Contains("Unity Ads initialized", Run());
    }

    [Fact]
    public void InterstitialsFallBackWhenTheirNetworkHasNoAd()
    {
        Start();
        // A second manager with no ids fails its AdMob interstitial load, and within 0.02 s the
        // failure falls through to AppLovin.
        AdsManager extra = new GameObject("AdsManager with no ids").AddComponent<AdsManager>();
        extra.InitAllAds();
        string shown = Run("wait 0.02");
        Assert.Contains("Interstitial Failed to load", shown);
        Assert.Contains("AppLovin interstitial shown", shown);

        // With auto caching off Chartboost has no interstitial, so ShowChartBoost reports the load
        // failure and AdMob shows instead.
        Chartboost.setAutoCacheAds(false);
        shown = Run("AdsManager.ShowChartBoost");
        Assert.Contains("didFailToLoadInterstitial", shown);
        Assert.Contains("AdMob interstitial shown", shown);

        // Clearing the SDK statics leaves Unity Ads uninitialized, so ShowUnityAd shows nothing
        // itself and falls back to AdMob.
        FreshSdks();
        shown = Run("AdsManager.ShowUnityAd");
        Assert.DoesNotContain("Unity Ads shown", shown);
        Assert.Contains("AdMob interstitial shown", shown);
    }

    [Fact]
    public void AHiddenBannerShowsAgainAndDestroyedAdsShowNoMore()
    {
        Start("GamePlay");
        Run("wait 0.02");
        Assert.Contains("AdMob banner shown", Run("AdsManager.ShowBanner"));
        Assert.Contains("AdMob banner shown", Run("AdsManager.HideBanner", "AdsManager.ShowBanner"));
        Assert.Contains("AdMob interstitial shown", Run("AdsManager.ShowInterstitial"));
        // After DestroyAllAds neither the banner nor the interstitial shows again.
        string shown = Run("AdsManager.DestroyAllAds", "AdsManager.ShowBanner", "AdsManager.ShowInterstitial");
        Assert.DoesNotContain("AdMob banner shown", shown);
        Assert.DoesNotContain("AdMob interstitial shown", shown);
    }

    [Fact]
    public void RewardedVideoPrefersAppLovinThenUnityAds()
    {
        Start();
        AdsManager ads = Script<AdsManager>();
        Assert.True(ads.CheckRewardedVideoIsAvailable());
        Assert.Contains("Unity Ads shown", Run("AdsManager.ShowRewardedVideo"));

        // Once Unity Ads is reset, no rewarded video is reported available and ShowRewardedVideo
        // uses the AppLovin incentivised ad.
        FreshSdks();
        Assert.False(ads.CheckRewardedVideoIsAvailable());
        Assert.Contains("AppLovin incentivised interstitial shown", Run("AdsManager.ShowRewardedVideo"));
    }

    [Fact]
    public void AdButtonsReachTheAdsManager()
    {
        Start();
        string shown = Run("AdsButtoncalling.ShowInterstitial", "AdsButtoncalling.ShowApplovin", "AdsButtoncalling.ShowApplovinRewarded",
            "AdsButtoncalling.ShowChartBoost", "AdsButtoncalling.ShowUnityAd");
        Assert.Contains("AdMob interstitial shown", shown);
        Assert.Contains("AppLovin interstitial shown", shown);
        Assert.Contains("Chartboost interstitial shown", shown);
        // Splitting on the phrase gives one more piece than it has occurrences, so this requires
        // exactly two Unity Ads shows across the five buttons.
        Assert.Equal(2, shown.Split("Unity Ads shown").Length - 1);
    }

    [Fact]
    public void RateUsAndMoreAppsOpenTheirLinks()
    {
        Start();
        AdsManager ads = Script<AdsManager>();
        string opened = Run("AdsManager.RateUs", "AdsManager.MoreApps");
        Assert.Contains("Opens link: " + ads.rateUsLink, opened);
        Assert.Contains("Opens link: " + ads.moreAppsLink, opened);
    }

    [Fact]
    public void AnalyticsSendsTheScreenHit()
    {
        Start();
        Assert.Contains("Analytics screen hit: Main menu", Run("GoogleAnalyticsInitializer.LogScreen Main menu"));
    }

    [Fact]
    public void APurchasedCashPackAddsItsCash()
    {
        Start();
        StoreWindow store = Script<StoreWindow>();
        // The purchase callback is a private static delegate, read by reflection and called
        // directly with a product name and id.
        var purchased = (Action<string, string>)typeof(PurchaseHandler)
            .GetField("ItemPurchasedSuccessFully", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        purchased("Cash pack", store.itemIds[1]);
        // An id that is not in the store must add nothing, so Cash ends equal to the one pack's
        // value, which CashText also shows.
        purchased("Unknown", "not_in_store");
        Assert.Equal(store.itemValues[1], PlayerPrefs.GetInt("Cash"));
        Assert.Equal(store.itemValues[1].ToString(), Text("CashText"));
    }

    [Fact]
    public void BillingCallbacksLogTheirOwnNames()
    {
        Start();
        // Empties what the scene printed on start, so each later Run holds only one callback's
        // line.
        Run();
        foreach (string callback in new[] { "onInitialized", "onProductRequestSuccess", "onProductRequestFailure", "onSuccess",
            "onFailure", "onCanceled", "onRestored", "onRestoreComplete" })
            Assert.Equal("IAP " + callback, Run("INAPPTest." + callback).Trim());
    }
}
