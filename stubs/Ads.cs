// Stand-ins for the AdMob (GoogleMobileAds), Unity Ads and Chartboost SDKs: no network; each prints
// what it would show.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdSize { Banner }
	public enum AdPosition { TopLeft }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	// Loaded once LoadAd is called; a Show uses it up.
	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd (string adUnitId) { }
		/// <summary>
		/// Loads at once with no network, so IsLoaded is true right after LoadAd, where the real
		/// SDK loads asynchronously.
		/// </summary>
		public void LoadAd (AdRequest request) => loaded = true;
		public bool IsLoaded () => loaded;

		public void Show ()
		{
			loaded = false;
			Console.WriteLine ("AdMob interstitial shown");
		}
	}

	public class BannerView
	{
		readonly AdPosition position;
		public BannerView (string adUnitId, AdSize size, AdPosition position) => this.position = position;
		public void LoadAd (AdRequest request) => Console.WriteLine ("AdMob banner loaded at " + position);
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;
		/// <summary>
		/// Ready at once here.
		/// </summary>
		public static void Initialize (string gameId) => ready = true;
		public static bool IsReady () => ready;
		public static void Show () => Console.WriteLine ("Unity Ads video shown");
	}
}

namespace ChartboostSDK
{
	public enum CBLocation { Default }

	public static class Chartboost
	{
		public static void cacheInterstitial (CBLocation location) => Console.WriteLine ("Chartboost interstitial cached at " + location);
		public static void showInterstitial (CBLocation location) => Console.WriteLine ("Chartboost interstitial shown at " + location);
	}
}
