/*
 * Loads the Garage scene with chosen TotalEarning and vehicle prefs. It then taps the browse, buy,
 * ad and Next buttons and checks the prefs, the texts and which vehicle in _Container is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : Play
{
	static Garage_Manager Garage => Find<Garage_Manager> ();
	static bool Shown (int vehicle) => Garage._Container.transform.GetChild (vehicle).gameObject.activeSelf;
	static bool NextEnabled => Garage._Next.GetComponent<Button> ().interactable;

	[Fact]
	public void Start_owns_the_first_vehicle_and_prices_the_others_once ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 700);
		Do ("load Garage");
		Assert.Equal (1, Saved ("AutoMobile00"));
		Assert.Equal (0, Saved ("Auto"));
		Assert.Equal ("700", Garage._TotalEarning.text);
		Assert.Equal ("", Garage._Curent_Auto_Price.text);
		Assert.False (Garage._Buy.activeSelf);
		Assert.True (NextEnabled);
		Do ("load Garage");
		Assert.Equal (3000, Saved ("CostAutoMobile1"));
		Assert.Equal (3000, Saved ("CostAutoMobile2"));
	}

	[Fact]
	public void N_and_P_browse_and_stop_at_the_ends ()
	{
		// P on vehicle 0 stays there.
		Do ("load Garage", "tap P");
		Assert.True (Shown (0));
		Do ("tap N");
		Assert.False (Shown (0));
		Assert.True (Shown (1));
		Assert.Equal ("3000", Garage._Curent_Auto_Price.text);
		Assert.True (Garage._Buy.activeSelf);
		Assert.False (NextEnabled);
		// The second N stays on vehicle 2, the last of Build's three.
		Do ("tap N", "tap N");
		Assert.True (Shown (2));
		Assert.False (Shown (1));
		Do ("tap P");
		Assert.True (Shown (1));
		Assert.False (Shown (2));
	}

	[Fact]
	public void Buying_needs_a_balance_that_covers_the_price ()
	{
		PlayerPrefs.SetInt ("TotalEarning", 2999);
		// _Buy_Auto is wired to _Buy, so it is only called while _Buy is shown after N; 2999 is
		// one short of the 3000 price.
		Do ("load Garage", "tap N", "tap _Buy_Auto");
		Assert.Equal (2999, Saved ("TotalEarning"));
		Assert.Equal (0, Saved ("AutoMobile11"));
		Assert.False (NextEnabled);
		PlayerPrefs.SetInt ("TotalEarning", 3000);
		Do ("tap _Buy_Auto");
		// 3000 minus the 3000 price leaves 0.
		Assert.Equal (0, Saved ("TotalEarning"));
		Assert.Equal ("0", Garage._TotalEarning.text);
		Assert.Equal (1, Saved ("AutoMobile11"));
		Assert.False (Garage._Buy.activeSelf);
		Assert.True (NextEnabled);
	}

	[Fact]
	public void Watching_an_ad_adds_500_and_falls_back_to_unity_ads ()
	{
		Do ("load Garage", "tap WatchThis");
		Assert.Equal (1, Printed ("AdMob interstitial shown"));
		Assert.Equal (500, Saved ("TotalEarning"));
		Assert.Equal ("500", Garage._TotalEarning.text);
		// The stub interstitial is used up by its Show, so this second tap falls to Unity Ads.
		Do ("tap WatchThis");
		Assert.Equal (1, Printed ("Unity Ads video shown"));
		Assert.Equal (1000, Saved ("TotalEarning"));
	}

	[Fact]
	public void Next_saves_the_shown_vehicle_and_Back_loads_the_menu ()
	{
		PlayerPrefs.SetInt ("AutoMobile11", 1);
		// Next is wired to _Next, which is interactable only for an owned vehicle, so AutoMobile11
		// is set first.
		Do ("load Garage", "tap N", "tap Next");
		Assert.Equal (1, Saved ("Auto"));
		Assert.Equal ("EpisodeSelection", Engine.scene);
		Do ("load Garage", "tap Back");
		Assert.Equal ("Menu", Engine.scene);
	}
}
