using UnityEngine;
using GoogleMobileAds.Api;


public class GoogleAnalyticsInitializer : MonoBehaviour
{	
	//Script for startup initialization of google analytics.

    //game googel analytics variables
	public static GoogleAnalyticsInitializer instance;
	public GoogleAnalyticsV4 googleAnalytics;

	
    void Start()
    {
        instance = this;
    }

	public void LogScreen (string title)
	{
		googleAnalytics.LogScreen(title);
	}
}
