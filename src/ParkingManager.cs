/*
 * Handles the parking spot that ends an episode. Start sets the episode earning to 500 and moves
 * the selected vehicle to the parent's fourth child. When a collider tagged "Underside" enters,
 * the vehicle is frozen and the controls, traffic, map and HUD parts are hidden. Complete then
 * records "MissionCompleted" and loads the result scene three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingManager : MonoBehaviour
{
	Transform[] people;
	private bool _Move_People;
	int j;
	private GameObject vcol;
	public GameObject _Limos;
	private GameObject Control;
	public GameObject Hud;
	public GameObject Map;
	private Rigidbody rig_Body;
	public GameObject Traffic;
	private bool pickup_check,drop_check;
	private GameObject CAR;
	private GameObject Rotate;
	private GameObject location;
	private TimeScript TimeIncrement;
	float t = 50f;

	void Start () 
	{
		Rotate = GameObject.FindGameObjectWithTag ("Rotation");
		Control = GameObject.FindGameObjectWithTag ("control");
		TimeIncrement = FindObjectOfType<TimeScript> ();
		PlayerPrefs.SetInt ("Earning", 500);

		CAR = GameObject.FindGameObjectWithTag ("CAR");
		location = transform.parent.GetChild (3).gameObject;
		// Uses the same "Auto" index as GameManager, so it positions the vehicle that was enabled.
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).position = location.transform.position;
		_Limos.transform.GetChild (PlayerPrefs.GetInt ("Auto")).rotation = location.transform.rotation;

	}
	void Update () 
	{
		if (pickup_check) 
		{
			transform.parent.GetChild (2).Translate (Vector3.forward * Time.deltaTime);
		}
		if (drop_check) 
		{
			transform.parent.GetChild (2).Translate (Vector3.forward * Time.deltaTime);
		}
	}
	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Underside") 
		{
			vcol = col.gameObject;
			PlayerPrefs.SetFloat ("race", 0f);
			// The "Underside" collider sits two levels below the vehicle's Rigidbody; making that
			// body kinematic stops physics from moving the car.
			vcol.transform.parent.parent.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
			transform.parent.GetChild (0).gameObject.SetActive (true);
			transform.parent.GetChild (2).gameObject.SetActive (true);
			Control.SetActive (false);
			this.Traffic.SetActive (false);
		Hud.transform.GetChild (6).gameObject.SetActive(false);
			Map.SetActive (false);
			transform.parent.GetChild (4).gameObject.SetActive (false);
			Rotate.GetComponent<Animation> ().Play ();
			StartCoroutine ("Complete");
			transform.parent.GetChild (0).gameObject.SetActive (true);
			for (int i = 0; i < transform.childCount; i++) 
			{
				transform.GetChild (i).gameObject.SetActive (false);
			}
		}
	}

	IEnumerator Complete()
	{
		// WaitForSeconds uses scaled time, so a timeScale of 0 would hold the load.
		yield return new WaitForSeconds (3f);
		PlayerPrefs.SetString ("GameOver", "MissionCompleted");
		Application.LoadLevelAsync ("GameOver");
		StopCoroutine ("Complete");
	}
}
