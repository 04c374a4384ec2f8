/*
 * Keeps one interstitial ad loaded for the scene. Awake puts the component in the static instance,
 * and Start requests the first ad. Each ShowInterstitial call shows the ad if it has loaded, logs
 * otherwise, and requests another either way.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript instance;

    // Google's public test ad unit for interstitials.
    private const string interstitialAdUnitId = "ca-app-pub-3940256099942544/1033173712";

    private InterstitialAd interstitial;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        RequestInterstitial();
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            Debug.Log("Interstitial is not ready yet");
        }
        // The next game over shows a fresh ad.
        RequestInterstitial();
    }
}
