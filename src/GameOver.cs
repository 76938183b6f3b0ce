/*
 * Builds the result screen from prefs written during the episode. A "MissionCompleted" result
 * shows the completed panel and may unlock the next episode, while "Crashed" shows the failed
 * panel. Totals are then shown from the earning prefs, and an interstitial is attempted on every
 * third visit. The menu, restart and next-episode buttons show the loading panel and leave the
 * scene; next first advances "CurrentEpisode".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using ChartboostSDK;
using UnityEngine.Advertisements;
public class GameOver : MonoBehaviour
{
	private InterstitialAd interstitial;
	public bool adBool;
	public GameObject Loading;
	public Button Next;
	public Text _Total_Earning;
	public Text Earning;
	public GameObject _Episode_Completed;
	public GameObject _Episode_Failed;
	void Awake()
	{
	}

	void Start()
	{
		//admob ad
		Chartboost.cacheInterstitial(CBLocation.Default);
		this.interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_ID");
		this.interstitial.LoadAd(new AdRequest.Builder().Build());

		//unity ad
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

		if (PlayerPrefs.GetString("GameOver") == "MissionCompleted") 
		{
			_Episode_Completed.SetActive(true);
			// Unlocks only when the player finished their highest unlocked episode and fewer than
			// 20 are unlocked; for example, unlocked 3 and current 3 becomes 4.
			if(PlayerPrefs.GetInt("UnlockedEpisodes") ==  PlayerPrefs.GetInt("CurrentEpisode") && PlayerPrefs.GetInt("UnlockedEpisodes") < 20)
			{
				PlayerPrefs.SetInt("UnlockedEpisodes",PlayerPrefs.GetInt("UnlockedEpisodes")+1);
				Next.interactable = true;
			}
		} 
		else if(PlayerPrefs.GetString("GameOver") == "Crashed")
		{
			_Episode_Failed.SetActive(true);
			Earning.text = "0";
		}

		// Also enables Next when replaying an earlier episode, for example with unlocked 5 and
		// current 2.
		if(PlayerPrefs.GetInt("UnlockedEpisodes") > PlayerPrefs.GetInt("CurrentEpisode"))
		{
			Next.interactable = true;
		}

		_Total_Earning.text = PlayerPrefs.GetInt ("TotalEarning").ToString ();
		Earning.text = PlayerPrefs.GetInt ("Earning").ToString ();

		// The counter is raised on both branches, so counts 0, 3 and 6 show an ad and the visits
		// between do not.
		if (PlayerPrefs.GetInt ("unityAd") % 3 == 0) 
		{
			PlayerPrefs.SetInt ("unityAd", PlayerPrefs.GetInt ("unityAd") + 1);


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
		}
		else 
		{
			PlayerPrefs.SetInt ("unityAd", PlayerPrefs.GetInt ("unityAd") + 1);
		}


	}
	public void Menu()
	{
		Loading.SetActive (true);
		StartCoroutine ("Load_Menu");
	}
	public void Restart()
	{
		Loading.SetActive (true);
		SceneManager.LoadScene ("Episode1");
	}
	public void _Next_Episode()
	{
		Loading.SetActive (true);
		PlayerPrefs.SetInt ("CurrentEpisode", PlayerPrefs.GetInt ("CurrentEpisode") + 1);
		SceneManager.LoadScene ("Episode1");
	}
	IEnumerator Load_Episode1()
	{
		Application.LoadLevelAsync ("Episode1");
		yield return true;
	}
	IEnumerator Load_Menu()
	{
		Application.LoadLevelAsync ("Menu");
		yield return true;
	}
}
