/*
 * Drives banner and interstitial ads through the Google Mobile Ads plugin. init loads a bottom
 * banner and the first interstitial, and Update counts down a timer that arms IsInterstitialShow.
 * ReceiveEvent shows an armed interstitial when a menu is closed or backed out of, or a support is
 * selected; showing it disarms the flag until the timer runs out again. Closing an interstitial
 * destroys it and requests a new one, so a fresh ad loads for the next showing.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
	public const float InterstitialInterval = 300F;
	public const float InterstitialIntervalFirst = 180F;

    public BannerView bannerView;
	public InterstitialAd interstitial;

	public bool IsInterstitialShow;
	public float InterstitialTime;

	public bool IsAwakeInit;
    // Use this for initialization
	void Start()
	{
		if (IsAwakeInit) {
			init ();
		}
    }

    // Update is called once per frame
    void Update()
	{
		updateInterstitialTimer ();
    }

	public void init()
	{
		RequestBanner ();

		IsInterstitialShow = false;
		// The first wait is shorter than the later ones: 180 s until the first arming, then 300 s
		// between armings.
		InterstitialTime = InterstitialIntervalFirst;
		RequestInterstitial ();
	}

	public void dispose()
	{
		if (bannerView != null) {
			bannerView.Hide();
			bannerView.Destroy();
		}
		if (interstitial != null) {
			// Unsubscribe before Destroy so the close handler is no longer attached to the
			// destroyed ad.
			interstitial.AdClosed -= RefreshInterstitial;
			interstitial.Destroy ();
		}
	}

	public void ReceiveEvent(EHEvent ehEvent)
	{
		switch (ehEvent.name) {
		case "MenuClose":
		case "MenuBack":
		case "SelectSupport":
			ShowInterstitial ();
			break;
		}
	}

	private void RequestBanner()
    {
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		bannerView = new BannerView (adUnitId, AdSize.Banner, AdPosition.Bottom);

		// Create an ad request for the simulator test device.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.Build();

		// Load the banner with the request.
		bannerView.LoadAd(request);
		bannerView.Show ();
	}

	private void RequestInterstitial()
    {
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		interstitial = new InterstitialAd(adUnitId);

		// Create an ad request for the simulator test device.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);
		interstitial.AdClosed += RefreshInterstitial;
    }

	public void RefreshInterstitial (object sender, EventArgs args)
	{
		interstitial.Destroy ();
		// RequestInterstitial attaches this handler again to the new ad.
		RequestInterstitial ();
	}

	public void ShowInterstitial()
	{
		// Both the timer flag and a finished load are required. If the ad has not loaded, the flag
		// stays set and the next qualifying event tries again.
		if (IsInterstitialShow && interstitial.IsLoaded ()) {
			interstitial.Show ();
			IsInterstitialShow = false;
		}
	}

	private void updateInterstitialTimer()
	{
		InterstitialTime -= Time.deltaTime;
		if (InterstitialTime <= 0) {
			// The timer restarts at once whether or not an ad was shown; if nothing was shown, the
			// flag simply stays true.
			InterstitialTime = InterstitialInterval;
			IsInterstitialShow = true;
		}
	}
}
