/*
 * Creates a top-left AdMob banner when the scene starts and requests one ad.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class CallBanner : MonoBehaviour
{
	void Start ()
	{
		BannerView bannerView = new BannerView ("YOUR_ADMOB_BANNER_ID", AdSize.Banner, AdPosition.TopLeft);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
	}

	void Update ()
	{
	}
}
