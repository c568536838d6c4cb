/*
 * Central ad controller reached through a static instance. On start it loads an AdMob bottom
 * banner and interstitial, preloads an AppLovin interstitial and turns on Chartboost auto-caching,
 * all skipped when the remove_ads preference is 1, then initializes Unity Ads under a rule that
 * depends on RewardedVideoActive. Each show method checks readiness, shows, and requests the next
 * ad at once; when nothing is ready it reloads, and several fall back to another network. Rewarded
 * play tries AppLovin first, then Unity Ads, and a finished Unity rewardedVideo placement adds 100
 * to the saved score.
 */
using System;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so scripts can use it from their own Start; if several AdsManager objects
    /// wake, the last one assigned is kept.
    /// </summary>
    public static AdsManager instance;

    
    [Header("******Rate_Us & MoreApps******")]
    public string rateUsLink;
    public string moreAppsLink;
    private BannerView bannerView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Reset for each new InterstitialAd in RequestInterstitial and set once handlers are attached,
    /// so each ad object gets its handlers one time.
    /// </summary>
    private bool isHandleEvents;
    /// <summary>
    /// Keeps ShowChartBoost from subscribing the Chartboost handlers twice, which would run each
    /// handler twice per event.
    /// </summary>
    private bool isHandlleChartboostEvent;
    [Header("******Check if rewarded Video is Required******")]
    public bool RewardedVideoActive;

    [Header("******Android Ad ids******")]
    public string BannerAndroidId = string.Empty;
    public string InterstitialAndroidId = string.Empty;
    public string UnityAd_AndroidId = string.Empty;
    [Header("Add Applovin android key in manifest file ")]
    public string applovinAndroidKey = "YOUR_APPLOVIN_SDK_KEY";

    [Header("******IOS Ad ids******")]
    public string BannerIOSId = string.Empty;
    public string InterstitialIOSId = string.Empty;
    public string UnityAd_IOSId = string.Empty;
    public string applovinIOSKey = "YOUR_APPLOVIN_SDK_KEY";
    /// <summary>
    /// Awake runs before any Start in the scene load, so instance is ready when other scripts'
    /// Start methods call ShowBanner or ShowInterstitial.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        InitAllAds();
    }

    public void InitAllAds()
    {
        // A missing remove_ads key reads as 0, so ads are on by default.
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            RequestBanner();
            RequestInterstitial();
            InitApplovin();
            Chartboost.setAutoCacheAds(true);
        }
        // Kept outside the remove_ads check because InitUnityAd applies its own rule based on
        // RewardedVideoActive.
        InitUnityAd();
    }
    /// <summary>
    /// The fields keep their references after Destroy; calling InitAllAds again replaces them with
    /// new ads.
    /// </summary>
    public void DestroyAllAds()
    {
        if (bannerView != null)
            bannerView.Destroy();

        if (interstitial != null)
            interstitial.Destroy();
    }

    /// <summary>
    /// RewardedVideoActive true: always initializes; false: initializes unless remove_ads is 1.
    /// </summary>
    private void InitUnityAd()
    {
        if(!RewardedVideoActive)
         {
            if (PlayerPrefs.GetInt("remove_ads") != 1)
            {
                Advertisement.Initialize(UnityAd_AndroidId);
            }
        }
        else
        {
            Advertisement.Initialize(UnityAd_AndroidId);
        }
        
    }

    /// <summary>
    /// Without rewarded mode and with ads removed this does nothing; otherwise a ready ad is shown
    /// and initialization is repeated, and an unready one falls back to the AdMob interstitial.
    /// </summary>
    public void ShowUnityAd()
    {
       if(!RewardedVideoActive)
        {
            if (PlayerPrefs.GetInt("remove_ads") != 1)
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                    InitUnityAd();
                }
                else
                {
                    InitUnityAd();
                    ShowInterstitial();
                }
            }
        }
        else
        {
            // Shows without an IsReady check; the ShowRewardedVideo path reaches here after
            // Advertisement.IsReady() returned true.
            Advertisement.Show();
            InitUnityAd();
        }
    }

    private void InitApplovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
        }

    }
    /// <summary>
    /// Ignores remove_ads, unlike InitApplovin, so rewarded ads can load for players who removed
    /// ads.
    /// </summary>
    private void InitApplovinRewardedVideo()
    {
        AppLovin.InitializeSdk();
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// True if either network has an ad ready; when neither has one, it starts loading both so a
    /// later call can return true.
    /// </summary>
    public bool CheckRewardedVideoIsAvailable()
    {
        if (AppLovin.IsIncentInterstitialReady() || Advertisement.IsReady() )
        {
            return true;
        }
        else
        {
            InitApplovinRewardedVideo();
            InitUnityAd();
            return false;
        }
        
    }

    /// <summary>
    /// Requests the next rewarded ad right after showing, so the following ShowRewardedVideo can
    /// find one ready.
    /// </summary>
    void ShowApplovinRewardedVideo ()
    {
        AppLovin.ShowRewardedInterstitial();
        AppLovin.LoadRewardedInterstitial();
    }

    /// <summary>
    /// Prefers AppLovin, then Unity Ads; with neither ready, nothing is shown this time and both
    /// networks are reloaded.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if(AppLovin.IsIncentInterstitialReady())
        {
            ShowApplovinRewardedVideo();
        }
        else if(Advertisement.IsReady())
        {
            // Goes through ShowUnityAd, so when RewardedVideoActive is false the remove_ads check
            // applies and a player who removed ads sees nothing.
            ShowUnityAd();
        }
        else
        {
            InitApplovinRewardedVideo();
            InitUnityAd();
        }
    }


    /// <summary>
    /// Also the fallback when the AdMob interstitial fails to load. Whether or not an ad was shown,
    /// the SDK is initialized again and the next interstitial preloaded.
    /// </summary>
    public void ShowAppLovin()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (AppLovin.HasPreloadedInterstitial())
            {
                AppLovin.ShowInterstitial();
                AppLovin.InitializeSdk();
                AppLovin.PreloadInterstitial();
            }
            else
            {
                AppLovin.InitializeSdk();
                AppLovin.PreloadInterstitial();
            }

        }

    }

    /// <summary>
    /// Of these handlers, only didFailToLoadInterstitial does more than log: it falls back to the
    /// AdMob interstitial.
    /// </summary>
    void SetChartboostEvents()
    {
        // Listen to all impression-related events
        Chartboost.didInitialize += didInitialize;
        Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
        Chartboost.didDismissInterstitial += didDismissInterstitial;
        Chartboost.didCloseInterstitial += didCloseInterstitial;
        Chartboost.didClickInterstitial += didClickInterstitial;
        Chartboost.didCacheInterstitial += didCacheInterstitial;

    }

    /// <summary>
    /// Handlers are hooked lazily on the first call, guarded by isHandlleChartboostEvent.
    /// </summary>
    public void ShowChartBoost()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (!isHandlleChartboostEvent)
            {
                SetChartboostEvents();
                isHandlleChartboostEvent = true;
                
            }
            Chartboost.showInterstitial(CBLocation.Default);
        }
    }

    void didInitialize(bool status)
    {
        Debug.Log(string.Format("didInitialize: {0}", status));
    }

    void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
    {
        Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
        // AdMob's own load failure falls back to AppLovin, so one Chartboost failure can cascade
        // through both other networks.
        ShowInterstitial();
    }

    void didDismissInterstitial(CBLocation location)
    {
        Debug.Log("didDismissInterstitial: " + location);
    }

    void didCloseInterstitial(CBLocation location)
    {
        Debug.Log("didCloseInterstitial: " + location);
    }

    void didClickInterstitial(CBLocation location)
    {
        Debug.Log("didClickInterstitial: " + location);
    }
    void didCacheInterstitial(CBLocation location)
    {
        Debug.Log("didCacheInterstitial: " + location);
    }


    public void HideBanner()
    {
        if (bannerView != null)
            bannerView.Hide();
    }

    public void ShowBanner()
    {
        if (bannerView != null)
            bannerView.Show();
    }

    /// <summary>
    /// Called from InitAllAds; HideBanner and ShowBanner act on the view created here and do
    /// nothing before it exists.
    /// </summary>
    private void RequestBanner()
    {

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(BannerAndroidId, AdSize.SmartBanner, AdPosition.Bottom);
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    private void RequestInterstitial()
    {
        // Create an interstitial.
        interstitial = new InterstitialAd(InterstitialAndroidId);
        isHandleEvents = false; // a new interstitial has none of the handlers yet

        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        ///Registering events
        if (!isHandleEvents)
        {
            interstitial.OnAdLoaded += HandleOnAdLoaded;// Called when an ad request has successfully loaded.
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;// Called when an ad request failed to load.
            interstitial.OnAdOpening += HandleOnAdOpened;// Called when an ad is shown.
            interstitial.OnAdClosed += HandleOnAdClosed;// Called when the ad is closed.
            interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplication;// Called when the ad click caused the user to leave the application.

            isHandleEvents = true;
        }
    }

    /// <summary>
    /// After showing, the field is replaced at once by a new loading interstitial while the shown
    /// one is still open; HandleOnAdClosed destroys the shown ad through its sender.
    /// </summary>
    public void ShowInterstitial()
    {
        if (PlayerPrefs.GetInt("remove_ads") != 1)
        {
            if (interstitial != null && interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
            else
            {
                // A call with nothing loaded shows nothing; it discards the pending ad and starts
                // a new load.
                if (interstitial != null)
                    interstitial.Destroy();
                RequestInterstitial();
            }
        }
    }

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("Interstitialload success: " + args);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        //show an AppLovin interstitial if the ad failed to load
        Debug.Log("Interstitial Failed to load: " + args.Message);
        // ShowAppLovin checks remove_ads itself.
        ShowAppLovin() ;
    }


    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("Interstitial opens/Clicked: " + args);
    }

    /// <summary>
    /// Destroys the sender rather than the interstitial field, because ShowInterstitial has already
    /// put the next ad in that field.
    /// </summary>
    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("Interstitial closed: " + args);
        ((InterstitialAd)sender).Destroy();
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("ad click caused the user to leave the application" + args);
    }


    public void RateUs()
    {
       Application.OpenURL(rateUsLink);
    }
    public void MoreApps()
    {
      Application.OpenURL(moreAppsLink);
    }

    /// <summary>
    /// Button entry point: plays the rewardedVideo placement and credits the score through
    /// HandleShowResult.
    /// </summary>
    public void ShowRewardedAd_100points()
    {
        ShowRewardedAd(HandleShowResult);
    }

    /// <summary>
    /// If the placement isn't ready nothing happens: the callback never fires and the caller gets
    /// no signal.
    /// </summary>
    public void ShowRewardedAd(Action<ShowResult> resultCallback)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = resultCallback };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only Finished changes state: a saved score of 250 becomes 350 and is written to disk;
    /// Skipped and Failed just log.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 100);
                PlayerPrefs.Save();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
