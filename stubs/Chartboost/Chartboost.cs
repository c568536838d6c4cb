// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network can be reached here. An interstitial
// is found only while auto-caching is on.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();

        public override string ToString()
        {
            return "Default";
        }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public static class Chartboost
    {
        static bool autoCache;

        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial, didCacheInterstitial;

        public static void setAutoCacheAds(bool autoCacheAds)
        {
            autoCache = autoCacheAds;
        }

        /// <summary>
        /// Here the dismiss and close events fire at once, inside the show call. The real SDK fires
        /// them when the user closes the ad.
        /// </summary>
        public static void showInterstitial(CBLocation location)
        {
            if (!autoCache)
            {
                didFailToLoadInterstitial?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Debug.Log("Chartboost interstitial shown at " + location);
            didDismissInterstitial?.Invoke(location);
            didCloseInterstitial?.Invoke(location);
        }
    }
}
