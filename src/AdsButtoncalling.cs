/*
 * Forwards UI button presses to the shared AdsManager instance, one public method per ad network
 * or format, so buttons can trigger ads without holding their own AdsManager reference.
 */
using UnityEngine;

public class AdsButtoncalling : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void ShowInterstitial()
    {
        AdsManager.instance.ShowInterstitial();
    }
    public void ShowApplovin()
    {
        AdsManager.instance.ShowAppLovin();
    }
    public void ShowApplovinRewarded()
    {
        AdsManager.instance.ShowRewardedVideo();
    }
    public void ShowChartBoost()
    {
        AdsManager.instance.ShowChartBoost();
    }
    public void ShowUnityAd()
    {
        AdsManager.instance.ShowUnityAd();
    }
}
