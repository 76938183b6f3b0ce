/*
 * Runs the garage, where the player browses vehicles, buys them with saved earnings and picks one
 * to play. Vehicles are the children of _Container, one active at a time, selected by index, which
 * starts at 0. Each move or purchase calls Bought_Or_Not_Check, which reads the price from "Cost"
 * plus the child name and ownership from the child name plus index, then toggles Buy and Next.
 * Next stores index in "Auto" before loading episode selection, and WatchThis grants earnings
 * after an ad call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class Garage_Manager : MonoBehaviour 
{
	private InterstitialAd interstitial;
	public GameObject cameraclose;
	public GameObject _Loading;
	public bool adBool;



	//required for auto manager
	private int index;
	public GameObject _Buy;
	public GameObject _Next;
	public Text _TotalEarning;
	public Text _Curent_Auto_Price;
	public GameObject _Container;
	public GameObject _Specs;
	public Material _BusBodyMat;
	public Material _Mat1;
	public Material _Mat2;
	public Material _Mat3;

	void Start()
	{
		//admob	ad
		Chartboost.cacheInterstitial(CBLocation.Default);
		this.interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
		this.interstitial.LoadAd(new AdRequest.Builder().Build());

		//unity ad
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


		PlayerPrefs.SetInt ("AutoMobile00",1);
		// index is still 0 here, so the first vehicle is the default choice until Next stores
		// another.
		PlayerPrefs.SetInt ("Auto",index);
		_TotalEarning.text = PlayerPrefs.GetInt ("TotalEarning").ToString();



		if (PlayerPrefs.GetInt ("StartedFirstTime") == 0) {
			PlayerPrefs.SetInt ("StartedFirstTime", 1);


			// Runs once per install because of the StartedFirstTime flag; starting at 1 leaves the
			// first vehicle's price untouched while every other one gains 3000.
			for (int i = 1; i < _Container.transform.childCount; i++) {
				PlayerPrefs.SetInt ("Cost" + _Container.transform.GetChild (i).name, PlayerPrefs.GetInt ("Cost" + _Container.transform.GetChild (i).name) + 3000);

				Debug.Log (PlayerPrefs.GetInt ("Cost" + _Container.transform.GetChild (i).name));
			}

		}

		Bought_Or_Not_Check ();
	}

	public void WatchThis()
	{
		adBool = true;
		if (adBool == true) 
		{            
			if (interstitial.IsLoaded ()) {
				interstitial.Show ();
				adBool = false;
			} 
			else if (Advertisement.IsReady ()) {
				Advertisement.Show ();
				adBool = false;
			} 
			else {
				Chartboost.showInterstitial (CBLocation.Default);
				adBool = false;
			}      
		}
		// The 500 bonus is added straight after the show call, without waiting for the ad to
		// close.
		PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") + 500);
		_TotalEarning.text = PlayerPrefs.GetInt ("TotalEarning").ToString();
		_TotalEarning.GetComponent<Animation> ().CrossFade ("Blinko");
	}


	public void N()
	{

		// Keeps index within the last child; with five children it stops at 4.
		if (index < _Container.transform.childCount-1)
		{
			if (index > -1) {
				_Container.transform.GetChild (index).gameObject.SetActive(false);
			}

			index++;

			_Container.transform.GetChild (index).gameObject.SetActive(true);

			Bought_Or_Not_Check ();
		}
	}
	public void P()
	{
		
		// Stops at index 0, the first child.
		if (index >= 1)
		{
			if (index < _Container.transform.childCount) {
		_Container.transform.GetChild (index).gameObject.SetActive(false);
			}

			index--;

			_Container.transform.GetChild (index).gameObject.SetActive(true);

			Bought_Or_Not_Check ();
		}
	}
	public void Back()
	{
		_Loading.SetActive (true);
		cameraclose.SetActive (false);
		StartCoroutine ("Load_Back_Menu");
	}
	IEnumerator Load_Back_Menu()	//Load Menu
	{
		yield return SceneManager.LoadSceneAsync ("Menu");
	}
	public void Next()
	{
		_Loading.SetActive (true);
		cameraclose.SetActive (false);
		PlayerPrefs.SetInt ("Auto",index);
		StartCoroutine ("Load_Next");
	}
	IEnumerator Load_Next()
	{
		yield return SceneManager.LoadSceneAsync ("EpisodeSelection");
	}

	// required for auto manager
	public void Bought_Or_Not_Check()
	{
		_Curent_Auto_Price.text = PlayerPrefs.GetInt ("Cost"+ _Container.transform.GetChild (index).name).ToString ();
		// The ownership key joins the child name and its index, so renaming or reordering children
		// changes which purchases count.
		if (PlayerPrefs.GetInt (_Container.transform.GetChild (index).name + index) == 1)
		{
			_Next.GetComponent<Button> ().interactable = true;
			_Curent_Auto_Price.text = string.Empty;
			_Buy.SetActive (false);

		}
		else 
		{
			_Next.GetComponent<Button> ().interactable = false;
			_Buy.SetActive (true);

		}
	}
	//required for automobile
	public void _Buy_Auto()
	{



		// Buys only when earnings cover the price, for example 3500 against 3000 leaves 500;
		// otherwise nothing changes.
		if (PlayerPrefs.GetInt ("TotalEarning") >= PlayerPrefs.GetInt ("Cost"+ _Container.transform.GetChild (index).name)) 
		{
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - PlayerPrefs.GetInt ("Cost"+ _Container.transform.GetChild (index).name));
			_TotalEarning.text = PlayerPrefs.GetInt ("TotalEarning").ToString();
			_TotalEarning.GetComponent<Animation> ().CrossFade ("Blinko");
			PlayerPrefs.SetInt (_Container.transform.GetChild (index).name+index, 1);
			_Curent_Auto_Price.text = string.Empty;

			_Buy.SetActive (false);
			_Next.GetComponent<Button> ().interactable = true;
		}

	}
}
