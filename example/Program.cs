// Plays the engine's part: builds each scene's objects with the scripts of src/ attached, runs the
// frames and taps the buttons, reading one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	// Buttons that call a method only while shown and interactable: method, then the field holding the button.
	static readonly Dictionary<string, string> wired = new Dictionary<string, string> { ["_Buy_Auto"] = "_Buy", ["Next"] = "_Next", ["_Next_Episode"] = "Next" };

	public static void Main ()
	{
		// Application.Quit in the stub only raises quitting, so this handler is what actually ends
		// the process.
		Application.quitting += () => Environment.Exit (0);
		// Must be set before the first Load, which calls Builder with the scene name to lay out
		// the objects.
		Engine.Builder = Build;
		Do ("load Menu");
		// Reads until the end of input, when ReadLine gives null.
		for (string line; (line = Console.ReadLine ()) != null;)
			Do (line);
	}

	// Runs one command and at least one frame; a frame that loads a scene is followed by one that starts it.
	public static void Do (string line)
	{
		// Empty entries are dropped, so a blank line leaves w empty; FirstOrDefault then gives
		// null, and the default case prints the help and returns without running a frame.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		int frames = 1;
		switch (w.FirstOrDefault ()) {
		case "tap":
			Tap (w[1]);
			break;
		case "slide":
			// Sets every script that has a public field of this name holding a Slider.
			// onValueChanged is called by hand because the stub slider's value is a plain field.
			foreach (var s in Engine.Scripts)
				if (s.GetType ().GetField (w[1])?.GetValue (s) is Slider slider) {
					slider.value = float.Parse (w[2], CultureInfo.InvariantCulture);
					slider.onValueChanged?.Invoke ();
				}
			break;
		case "wait":
			// Sixty frames a second: wait 2.9 gives 174 frames and wait 0.2 gives 12.
			frames = (int)MathF.Round (float.Parse (w[1], CultureInfo.InvariantCulture) * 60);
			break;
		case "drive":
			// Puts the active CAR-tagged object on the first active object with that name. Physics
			// sees the overlap in the frame run below.
			GameObject.FindGameObjectWithTag ("CAR").transform.position = Engine.objects.First (o => o.name == w[1] && o.activeInHierarchy).transform.position;
			break;
		case "load":
			Engine.Load (w[1]);
			break;
		case "show":
			Show ();
			break;
		default:
			Console.WriteLine ("commands: tap METHOD, slide FIELD VALUE, wait SECONDS, drive NAME, load SCENE, show");
			return;
		}
		// Runs frames minus one frames here and the last one in the loop below, so wait 2 gives
		// 120 frames and wait 0 still gives one.
		for (int i = 1; i < frames; i++)
			Engine.Frame ();
		// Frame returns true after it loads a scene, so another frame follows at once and runs the
		// new scene's Awake and Start; this repeats for each load a frame starts.
		while (Engine.Frame ()) {
		}
	}

	static void Tap (string method)
	{
		// Only scripts on active objects with a public method of that name are tapped. Each one
		// found is called, so two such scripts both get the call.
		var scripts = Engine.Scripts.Where (s => s.gameObject.activeInHierarchy && s.GetType ().GetMethod (method) != null).ToList ();
		if (scripts.Count == 0)
			Console.WriteLine ("no script here has " + method);
		foreach (var s in scripts) {
			// wired names the field holding each guarded button. _Next_Episode needs Next
			// interactable, which Build leaves false; _Buy_Auto needs _Buy shown; Next needs _Next
			// interactable. The field may hold a GameObject or a Component, and an object with no
			// Button component passes the interactable test. A script lacking the field is called
			// anyway.
			if (wired.TryGetValue (method, out var field) && s.GetType ().GetField (field)?.GetValue (s) is { } button) {
				var g = button as GameObject ?? ((Component)button).gameObject;
				if (!g.activeInHierarchy || g.GetComponent<Button> ()?.interactable == false) {
					Console.WriteLine ($"{field} is hidden or not interactable: {method} not called");
					continue;
				}
			}
			Engine.Send (s, method);
		}
	}

	static void Show ()
	{
		// Prefs print in key order, since saved is a SortedDictionary.
		Console.WriteLine ("scene " + Engine.scene);
		foreach (var p in PlayerPrefs.saved)
			Console.WriteLine ($"  {p.Key} = {p.Value}");
		foreach (var s in Engine.Scripts.Where (s => s.gameObject.activeInHierarchy)) {
			Console.WriteLine ($"{s.GetType ().Name} on {s.name} at {s.transform.position}");
			// Lists each public field of every active script, formatted by Say.
			foreach (var f in s.GetType ().GetFields ())
				Console.WriteLine ($"  {f.Name}: {Say (f.GetValue (s))}");
		}
	}

	/// <summary>
	/// Cases are tried in order, so a GameObject or Button is named with its shown and interactable
	/// state before the general Component case catches it; null prints none.
	/// </summary>
	static string Say (object v) => v switch {
		GameObject g => g.name + (g.activeInHierarchy ? " shown" : " hidden") + (g.GetComponent<Button> ()?.interactable == false ? ", not interactable" : ""),
		Text t => "\"" + t.text + "\"",
		Button b => Say (b.gameObject),
		Slider s => s.value.ToString (CultureInfo.InvariantCulture),
		Component c => c.name,
		_ => v?.ToString () ?? "none"
	};

	// An object placed at (x, 0, z) from its parent.
	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float z = 0)
	{
		// The position is set before SetParent, which in the stub keeps the local position, so x
		// and z end up as offsets from the parent: Stop3 lies at x 220 under _Pickup_Stops at the
		// origin.
		var o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, 0, z);
		o.transform.SetParent (parent?.transform);
		o.SetActive (active);
		return o;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true, string tag = null, float x = 0, float z = 0) where T : Component, new() => Obj (name, parent, active, tag, x, z).AddComponent<T> ();

	// The scenes as the engine's scene files would lay them out; EpisodeSelection's script is not in src/.
	public static void Build (string scene)
	{
		// Any other name, such as EpisodeSelection, builds nothing and leaves an empty scene.
		switch (scene) {
		case "Menu":
			var menu = Add<MenuManager> ("MenuManager");
			// Title is child 0 and Mute child 1 of MenuManager; MenuTests reads Mute by that
			// index.
			Obj ("Title", menu.gameObject);
			Obj ("Mute", menu.gameObject, false);
			menu._Loading = Obj ("_Loading", null, false);
			menu.Menu = Obj ("Menu", null, false);
			menu.vol = Add<Slider> ("vol", menu.Menu);
			// The sliders call the menu's VOLUME and TINT methods when slide fires onValueChanged.
			menu.vol.onValueChanged = menu.VOLUME;
			menu.Control = Add<Slider> ("Control", menu.Menu);
			menu.Control.onValueChanged = menu.TINT;
			menu.Close = Add<Button> ("Close", menu.Menu);
			Add<CallBanner> ("Banner");
			Add<callboost> ("Chartboost");
			break;
		case "Garage":
			var garage = Add<Garage_Manager> ("Garage_Manager");
			garage._Container = Obj ("_Container");
			// The child index equals the vehicle number; only AutoMobile0 starts shown.
			for (int i = 0; i < 3; i++)
				Obj ("AutoMobile" + i, garage._Container, i == 0);
			garage._Buy = Obj ("_Buy");
			garage._Next = Add<Button> ("_Next").gameObject;
			garage._TotalEarning = Add<Text> ("_TotalEarning");
			garage._TotalEarning.gameObject.AddComponent<Animation> ();
			garage._Curent_Auto_Price = Add<Text> ("_Curent_Auto_Price");
			garage._Loading = Obj ("_Loading", null, false);
			garage.cameraclose = Obj ("cameraclose");
			garage._Specs = Obj ("_Specs");
			break;
		case "Episode1":
			var game = Add<GameManager> ("GameManager");
			game._Limos = Obj ("_Limos", null, true, null, 0, -100);
			for (int i = 0; i < 3; i++) {
				// All cars start hidden and share the CAR tag, so FindGameObjectWithTag finds
				// whichever one the scripts show. Each Underside sits at its car's origin inside
				// the car's own hierarchy, which Physics never pairs with the car's collider.
				var car = Obj ("AutoMobile" + i, game._Limos, false, "CAR");
				car.AddComponent<Rigidbody> ();
				car.AddComponent<Collider> ();
				car.AddComponent<collision> ();
				Add<Collider> ("Underside", Obj ("Body", car), true, "Underside");
			}
			var hud = Obj ("Hud");
			for (int i = 0; i < 7; i++)
				Obj ("Hud" + i, hud);
			var map = Obj ("Map");
			var traffic = Obj ("Traffic");
			game._Pickup_Stops = Obj ("_Pickup_Stops");
			for (int i = 0; i < 10; i++) {
				// Ten hidden stops at x 100, 140 up to 460. Each stop's children are Passenger 0,
				// Parking 1, Seated 2, StartPoint 3 and Arrow 4, the indices the tests read.
				var stop = Obj ("Stop" + i, game._Pickup_Stops, false, null, 100 + 40 * i);
				Obj ("Passenger", stop, false);
				var parking = Add<ParkingManager> ("Parking", stop);
				var trigger = parking.gameObject.AddComponent<Collider> ();
				trigger.isTrigger = true;
				// A car moved onto Parking overlaps this radius-2 sphere, and because it is a
				// trigger, Physics sends OnTriggerEnter rather than OnCollisionEnter.
				trigger.radius = 2;
				Obj ("Marker", parking.gameObject);
				parking._Limos = game._Limos;
				parking.Hud = hud;
				parking.Map = map;
				parking.Traffic = traffic;
				Obj ("Seated", stop, false);
				Obj ("StartPoint", stop, true, null, 0, -20);
				Obj ("Arrow", stop);
			}
			game._Drop_Stops = Obj ("_Drop_Stops");
			game._Pause_Screen = Obj ("_Pause_Screen", null, false);
			game.Loading = Obj ("Loading", null, false);
			// arr_control is a child of the Controls object tagged control, not of the scene root.
			game.arr_control = Obj ("arr_control", Add<ControlSetting> ("Controls", null, true, "control").gameObject);
			Add<TimeScript> ("TimeScript");
			Add<Animation> ("Rotation", null, true, "Rotation");
			// The camera starts at z -110, 10 units behind _Limos.
			Add<RotateCamera> ("RotateCamera", null, true, null, 0, -110)._Limos = game._Limos;
			Add<Animation> ("Dead", null, true, "Dead");
			// The army car starts at (0, 0, -10), 10 units from the first corner. Its collider is
			// not a trigger, so a car driven onto it gets OnCollisionEnter.
			var army = Add<Traffic> ("ArmyCar", traffic, true, "army", 0, -10);
			army.gameObject.AddComponent<Collider> ();
			army.speed = 5;
			army.waypoints = Obj ("Waypoints", traffic).transform;
			// Four trigger corners of a 20-unit square around Traffic, in this order, which is
			// also their child order under Waypoints.
			foreach (var (x, z) in new[] { (10, -10), (10, 10), (-10, 10), (-10, -10) })
				Add<Collider> ("P", army.waypoints.gameObject, true, "P", x, z).isTrigger = true;
			break;
		case "GameOver":
			var over = Add<GameOver> ("GameOver");
			over.Loading = Obj ("Loading", null, false);
			over.Next = Add<Button> ("Next");
			over.Next.interactable = false;
			over._Total_Earning = Add<Text> ("_Total_Earning");
			over.Earning = Add<Text> ("Earning");
			over._Episode_Completed = Obj ("_Episode_Completed", null, false);
			over._Episode_Failed = Obj ("_Episode_Failed", null, false);
			break;
		}
	}
}
