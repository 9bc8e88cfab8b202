// Stand-in for the Google Mobile Ads SDK (AdMob): loads and shows no ad and reaches no server;
// it writes what it does. An interstitial is shown and at once closed, raising AdClosed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Bottom }

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => Console.WriteLine("AdMob banner " + adUnitId + ": loaded");
		public void Show() => Console.WriteLine("AdMob banner " + adUnitId + ": shown");
		public void Hide() => Console.WriteLine("AdMob banner " + adUnitId + ": hidden");
		public void Destroy() => Console.WriteLine("AdMob banner " + adUnitId + ": destroyed");
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("AdMob interstitial " + adUnitId + ": loaded");
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			loaded = false;
			Console.WriteLine("AdMob interstitial " + adUnitId + ": shown");
			Console.WriteLine("AdMob interstitial " + adUnitId + ": closed");
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() => loaded = false;
	}
}
