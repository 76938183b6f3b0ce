/*
 * Loads the Menu scene with or without saved vol and tnt prefs. It checks the volume, the two
 * sliders, the Mute object, the settings panel, the link and quit buttons and the ad calls.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void Start_restores_sound_and_control_and_shows_the_interstitial ()
	{
		PlayerPrefs.SetInt ("vol", 1);
		PlayerPrefs.SetInt ("tnt", 1);
		Do ("load Menu");
		var menu = Find<MenuManager> ();
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (1, menu.vol.value);
		Assert.Equal (1, menu.Control.value);
		// Child 1 of MenuManager is Mute.
		Assert.False (menu.transform.GetChild (1).gameObject.activeSelf);
		Assert.Equal (1, Printed ("AdMob interstitial shown"));

		PlayerPrefs.saved.Clear ();
		Do ("load Menu");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Find<MenuManager> ().transform.GetChild (1).gameObject.activeSelf);
	}

	[Fact]
	public void Settings_panel_opens_and_saves_only_the_end_values ()
	{
		Do ("load Menu", "tap MENU");
		var menu = Find<MenuManager> ();
		Assert.True (menu.Menu.activeSelf);
		// Sliding to 0.5 leaves the saved keys and the volume at 1; only 0 and 1 change them.
		Do ("slide vol 1", "slide Control 1", "slide vol 0.5", "slide Control 0.5");
		Assert.Equal (1, Saved ("vol"));
		Assert.Equal (1, Saved ("tnt"));
		Assert.Equal (1, AudioListener.volume);
		Do ("slide vol 0", "slide Control 0", "tap CLOSE_MENU");
		Assert.Equal (0, Saved ("vol"));
		Assert.Equal (0, Saved ("tnt"));
		Assert.Equal (0, AudioListener.volume);
		Assert.False (menu.Menu.activeSelf);
	}

	[Fact]
	public void Buttons_open_addresses_quit_and_load_the_garage ()
	{
		bool quit = false;
		Action quitting = () => quit = true;
		Application.quitting += quitting;
		Do ("load Menu", "tap More_Games_Button", "tap Privacy", "tap Game_Quit");
		Application.quitting -= quitting;
		Assert.True (quit);
		Assert.Equal (1, Printed ("open https://play.google.com/store/apps/developer?id=Example+Games"));
		Assert.Equal (1, Printed ("open http://games.example/"));
		Assert.Equal (3, Printed ("Chartboost interstitial cached"));
		// Held before tapping Play_Button, since the load clears the scene and Find would no
		// longer reach the menu.
		var loading = Find<MenuManager> ()._Loading;
		Do ("tap Play_Button");
		Assert.True (loading.activeSelf);
		Assert.Equal ("Garage", Engine.scene);
	}

	[Fact]
	public void Banner_loads_and_chartboost_shows_once ()
	{
		// A second of frames lets the banner load and Chartboost show, each once.
		Do ("load Menu", "wait 1");
		Assert.Equal (1, Printed ("AdMob banner loaded at TopLeft"));
		Assert.Equal (1, Printed ("Chartboost interstitial shown"));
	}
}
