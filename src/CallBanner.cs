using UnityEngine;
using GoogleMobileAds.Api;

public class CallBanner : MonoBehaviour
{
	void Start ()
	{
		// Loads one standard AdMob banner at the top-left on start.
		BannerView bannerView = new BannerView ("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.TopLeft);
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}

	void Update ()
	{
	}
}
