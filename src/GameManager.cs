/*
 * Runs an episode scene's pause and exit controls. Start prepares AdMob, Chartboost and Unity Ads
 * interstitials, enables the vehicle chosen in the garage, clears the game-over and race prefs and
 * reveals one random pickup stop. Pausing shows one ad, freezes time and opens the pause screen.
 * Restart and menu unfreeze time and load a scene asynchronously through a coroutine started by
 * name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour 
{
	private InterstitialAd interstitial;
	public bool adBool;
	public GameObject _Pickup_Stops;
	public GameObject _Drop_Stops;
	private int _Station_Pickup_Flag,_Station_Drop_Flag;

	public GameObject _Pause_Screen;
	public GameObject Loading;
	public TimeScript StopTime;
	public GameObject arr_control;

	public GameObject _Limos;
	int location;
	void Awake()
	{
		PlayerPrefs.SetInt ("pausemenu",0);
	}

	void Start ()
	{
		//admob ad
		Chartboost.cacheInterstitial(CBLocation.Default);
		this.interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
		this.interstitial.LoadAd(new AdRequest.Builder().Build());

		//unity ad
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


		// The "Auto" pref is the child index the garage stored, so the children of _Limos must
		// follow the garage's vehicle order.
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).gameObject.SetActive (true);
		StopTime = FindObjectOfType<TimeScript> ();
		PlayerPrefs.SetString ("GameOver", string.Empty);
		PlayerPrefs.SetFloat ("race", 0);
		if (PlayerPrefs.GetInt ("tnt") == 1) 
		{
			arr_control.SetActive (false);
		}
		Random.seed = Random.Range (15, 255);
		// The int overload excludes the upper bound, giving 0 to 9, so _Pickup_Stops needs at
		// least ten children.
		_Station_Pickup_Flag = Random.Range (0, 10);
		_Pickup_Stops.transform.GetChild (_Station_Pickup_Flag).gameObject.SetActive(true);
	}

	public void _Pause()
	{
		adBool = true;
		// Tries AdMob first, then Unity Ads if it is ready, and otherwise asks Chartboost to show.
		if (adBool == true) 
		{            
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				adBool = false;
			} else if (Advertisement.IsReady ()) {
				Advertisement.Show (); 
				adBool = false;
			} 
			else 
			{
				Chartboost.showInterstitial (CBLocation.Default);
				adBool = false;
			}      
		}
		PlayerPrefs.SetInt ("pausemenu",1);
		Time.timeScale = 0;
		_Pause_Screen.SetActive (true);
	}
	public void _Continue()
	{
		adBool = false;
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("pausemenu",0);
		_Pause_Screen.SetActive (false);
	}
	public void _Restart()
	{

		Time.timeScale = 1;
		PlayerPrefs.SetInt ("pausemenu",1);
		Loading.SetActive (true);
		StartCoroutine ("Load_Restart");
	}

	public void _Menu()
	{
		
		Time.timeScale = 1;
		Loading.SetActive (true);
		StartCoroutine ("Load_Menu");

	}

	IEnumerator Load_Menu()
	{
		yield return SceneManager.LoadSceneAsync("Menu");

	}
	IEnumerator Load_Restart()
	{
		yield return SceneManager.LoadSceneAsync("Episode1");


	}
}
