/*
 * Runs the main menu. It loads an AdMob interstitial and caches a Chartboost one, restores volume
 * and control settings from prefs into the sliders, and opens the garage, the settings panel, the
 * store or the privacy links. Update shows the interstitial once, on the first frame it is ready.
 * Quitting tries one more interstitial and then quits at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;
public class MenuManager : MonoBehaviour
{
	private InterstitialAd interstitial;
	public GameObject _Loading;
	public Slider vol,Control;
	public Button Close;
	public GameObject Menu;
	public bool adBool = true;
	// Use this for initialization
	void Start ()
	{
		//admob ad
		Chartboost.cacheInterstitial(CBLocation.Default);
		adBool = true;
		interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
		interstitial.LoadAd(new AdRequest.Builder().Build());

		//sound 

		if (PlayerPrefs.GetInt ("vol") == 1) 
		{
			AudioListener.volume = 1;
			vol.value = 1;
		} 
		else 
		{
			AudioListener.volume = 0;
			transform.GetChild (1).gameObject.SetActive(true);

		}

		if (PlayerPrefs.GetInt ("tnt") == 1) 
		{
			Control.value = 1;
		} 
		else 
		{
			Control.value = 0;
		}
	} 
	void Update()
	{

		if (adBool == true && interstitial.IsLoaded()) 
		{
			interstitial.Show ();
			adBool = false;
		}
	}

	public void Play_Button()
	{
		_Loading.SetActive (true);
		StartCoroutine ("Load_Garage");
	}

	IEnumerator Load_Garage()
	{
		yield return SceneManager.LoadSceneAsync ("Garage");
	}
	public void MENU()
	{
		Menu.SetActive(true);
	}
	public void VOLUME()
	{
		// Only the exact values 0 and 1 are saved, so a slider position between them changes
		// nothing.
		if (vol.value == 0) 
		{
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("vol", 0);
		} 
		else if(vol.value == 1)
		{
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("vol", 1);
		}


	}
	public void CLOSE_MENU(){

		Menu.SetActive (false);
	}
	public void TINT(){
	
		if (Control.value == 1) 
		{
			PlayerPrefs.SetInt ("tnt", 1);
		} 
		else if(Control.value == 0)
		{
			PlayerPrefs.SetInt ("tnt", 0);
		}
	}
	public void More_Games_Button()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Games");
	}
	public void Privacy()
	{
		Application.OpenURL ("http://games.example/");
	}
	public void Game_Quit()
	{
		adBool = true;
		
		if (adBool == true) 
		{            
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();

				adBool = false;
			} 
			else {
				// Without a loaded AdMob ad this only caches a Chartboost interstitial, so nothing
				// is shown before quitting.
				Chartboost.cacheInterstitial (CBLocation.Default);

			}      
			adBool = false;
		}
		Application.Quit();

	}
}
