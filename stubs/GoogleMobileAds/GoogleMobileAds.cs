// Stand-in for the AdMob SDK (GoogleMobileAds.Api): no ad network can be reached here. A load answers
// on the next frame, as the real SDK answers later: an empty ad unit id fails, any other loads.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class BannerView
    {
        readonly string adUnitId;
        bool loaded, hidden, destroyed;

        /// <summary>
        /// Size and position are ignored here; the real banner uses them to lay itself out on
        /// screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        /// <summary>A banner shows itself once loaded, unless it was hidden.</summary>
        public void LoadAd(AdRequest request)
        {
            Engine.nextFrame.Add(() =>
            {
                loaded = adUnitId != "";
                if (!loaded)
                    Debug.Log("AdMob banner failed to load: no ad unit id");
                if (!hidden)
                    Show();
            });
        }

        public void Show()
        {
            hidden = false;
            if (loaded && !destroyed)
                Debug.Log("AdMob banner shown: " + adUnitId);
        }

        public void Hide()
        {
            hidden = true;
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Engine.nextFrame.Add(() =>
            {
                if (destroyed)
                    return;
                loaded = adUnitId != "";
                if (loaded)
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>Shows a loaded ad once.</summary>
        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("AdMob interstitial shown: " + adUnitId);
            // Opening and closed fire at once here. The real SDK raises closed only when the user
            // dismisses the ad.
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
