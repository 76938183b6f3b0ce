/*
 * Checks the Episode1 scene from outside. Each test loads it through Do with command lines like
 * Program's, then asserts on the objects Program.Build lays out, on PlayerPrefs and on counts of
 * printed lines. Timings rest on the stub's 60 frames a second, and positions on Build's offsets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EpisodeTests : Play
{
	static GameManager Game => Find<GameManager> ();
	static GameObject Car => GameObject.FindGameObjectWithTag ("CAR");

	[Fact]
	public void Start_activates_the_chosen_vehicle_on_one_pickup_stop ()
	{
		PlayerPrefs.SetInt ("Auto", 1);
		PlayerPrefs.SetInt ("tnt", 1);
		PlayerPrefs.SetString ("GameOver", "Crashed");
		Do ("load Episode1");
		Assert.Equal ("AutoMobile1", Car.name);
		// Only one of the ten stops is left shown; child 3 of a stop is its StartPoint, where the
		// chosen car must stand.
		var stops = Enumerable.Range (0, 10).Select (i => Game._Pickup_Stops.transform.GetChild (i)).Where (s => s.gameObject.activeSelf).ToList ();
		Assert.Single (stops);
		Assert.Equal (stops[0].GetChild (3).position, Car.transform.position);
		Assert.False (Game.arr_control.activeSelf);
		Assert.Equal ("", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (500, Saved ("Earning"));
	}

	[Fact]
	public void Pause_holds_the_game_until_Continue ()
	{
		// With timeScale 0 the stub's deltaTime is 0, so routine waits never run down and parking
		// cannot lead to GameOver within the 5 s. Physics ignores time, so the trigger itself
		// still fires.
		Do ("load Episode1", "tap _Pause", "drive Parking", "wait 5");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Game._Pause_Screen.activeSelf);
		Assert.Equal (1, Printed ("AdMob interstitial shown"));
		Assert.Equal ("Episode1", Engine.scene);
		Do ("tap _Continue");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Game._Pause_Screen.activeSelf);
		Do ("wait 4");
		Assert.Equal ("GameOver", Engine.scene);
	}

	[Fact]
	public void Restart_and_Menu_reset_the_time_scale_and_load_their_scenes ()
	{
		Do ("load Episode1", "tap _Pause", "tap _Restart");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (2, Printed ("scene Episode1"));
		Do ("tap _Pause", "tap _Menu");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal ("Menu", Engine.scene);
	}

	[Fact]
	public void Control_buttons_write_their_keys ()
	{
		Do ("load Episode1", "tap Race_D", "tap left_down", "tap cam");
		Assert.Equal (1f, PlayerPrefs.saved["race"]);
		Assert.Equal (0f, PlayerPrefs.saved["brake"]);
		Assert.Equal (-1f, PlayerPrefs.saved["steer"]);
		Assert.Equal (1f, PlayerPrefs.saved["cam"]);
		Do ("tap Reverse_U", "tap right_down");
		Assert.Equal (0f, PlayerPrefs.saved["race"]);
		Assert.Equal (1f, PlayerPrefs.saved["brake"]);
		Assert.Equal (1f, PlayerPrefs.saved["steer"]);
	}

	[Fact]
	public void Parking_the_underside_completes_the_episode ()
	{
		Do ("load Episode1", "tap Race_D");
		var parking = Find<ParkingManager> ();
		var stop = parking.transform.parent;
		var controls = Game.arr_control.transform.parent.gameObject;
		var car = Car;
		// Moves the car onto Parking; its Underside, at the car's origin, falls inside Parking's
		// radius-2 trigger in the next frame.
		Do ("drive Parking");
		Assert.True (car.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (0f, PlayerPrefs.saved["race"]);
		Assert.False (controls.activeSelf);
		Assert.False (parking.Traffic.activeSelf);
		Assert.False (parking.Hud.transform.GetChild (6).gameObject.activeSelf);
		Assert.True (parking.Hud.transform.GetChild (5).gameObject.activeSelf);
		Assert.False (parking.Map.activeSelf);
		// Stop children 0, 2 and 4 are Passenger, Seated and Arrow; Parking's child 0 is Marker.
		Assert.True (stop.GetChild (0).gameObject.activeSelf);
		Assert.True (stop.GetChild (2).gameObject.activeSelf);
		Assert.False (stop.GetChild (4).gameObject.activeSelf);
		Assert.False (parking.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (1, Printed ("animation Rotation plays"));
		// 2.9 s keeps the scene and 0.2 s more reaches GameOver, so the delay after parking lies
		// between them.
		Do ("wait 2.9");
		Assert.Equal ("Episode1", Engine.scene);
		Do ("wait 0.2");
		Assert.Equal ("MissionCompleted", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal ("GameOver", Engine.scene);
	}

	[Fact]
	public void Hitting_an_army_car_crashes_to_the_failed_screen ()
	{
		Do ("load Episode1");
		var army = Find<Traffic> ();
		// Both colliders are solid, so Physics sends OnCollisionEnter to the car and to the army
		// car.
		Do ("drive ArmyCar");
		Assert.False (army.enabled);
		Assert.Equal (1, Printed ("animation Dead plays death backward"));
		Do ("wait 2.1");
		Assert.Equal ("Crashed", PlayerPrefs.GetString ("GameOver"));
		Assert.Equal (0, Saved ("Earning"));
		Assert.Equal ("GameOver", Engine.scene);
		Assert.True (Find<GameOver> ()._Episode_Failed.activeSelf);
		Assert.Equal ("0", Find<GameOver> ().Earning.text);
	}

	[Fact]
	public void Traffic_follows_its_waypoints_and_wraps_to_the_first ()
	{
		Do ("load Episode1");
		var army = Find<Traffic> ();
		var start = army.transform.position;
		// The army car is 10 units from its first corner and the corners are 20 apart. At speed 5,
		// taken as units per second, it reaches them at 2, 6, 10 and 14 s: at 12 s it heads for
		// index 3, and at 16 s it has wrapped to 0.
		Do ("wait 12");
		Assert.Equal (3, army.i);
		Do ("wait 4");
		Assert.Equal (0, army.i);
		Assert.NotEqual (start, army.transform.position);
	}

	[Fact]
	public void Rotating_camera_looks_at_the_vehicle_and_circles_it ()
	{
		Do ("load Episode1");
		var camera = Find<RotateCamera> ().transform;
		var start = camera.position;
		Do ("wait 2");
		Assert.True (Vector3.Dot (camera.forward, (Car.transform.position - camera.position).normalized) > 0.99f);
		Assert.True ((camera.position - start).magnitude > 1);
		// Precision 0 compares the two distances rounded to whole units, so the camera must keep
		// its radius around the car.
		Assert.Equal ((start - Car.transform.position).magnitude, (camera.position - Car.transform.position).magnitude, 0);
	}
}
