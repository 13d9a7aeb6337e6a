/*
 * Keeps one interstitial ad ready for the app. The static constructor creates it and requests the
 * first ad, and each TryShowAd call shows it if it is loaded and then requests another.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public static class AdvertismentService
{
    private static string adUnitId;
    private static InterstitialAd interstitial;

    static AdvertismentService()
    {
        adUnitId = "AD_UNIT_ID_PLACEHOLDER";

        interstitial = new InterstitialAd(adUnitId);
        RequestInterstitial();
    }

    public static void TryShowAd()
    {
        if (interstitial.IsLoaded())
        {
            Debug.Log("[AD] SHOWED");
            interstitial.Show();
            RequestInterstitial();
        }
        else
        {
            Debug.Log("[AD] NOT SHOWED");
            RequestInterstitial();
        }
    }

    private static void RequestInterstitial()
    {
        Debug.Log("[AD] REQUESTED");
        AdRequest request =
            new AdRequest.Builder()
                .SetGender(Gender.Male)
                .AddExtra("max_ad_content_rating", "G")
                .Build();
        // send the request to load the ad
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Has no body, but any call still runs the static constructor if it has not run yet, so the
    /// first ad request starts at that point.
    /// </summary>
    public static void Init()
    {
        
    }
}
