/*
 * Sets the GameOver, CurrentEpisode and UnlockedEpisodes prefs, loads the GameOver scene, and
 * checks unlocking, the Next button, the earnings texts and how often ads show.
 */
using UnityEngine;
using Xunit;

public class GameOverTests : Play
{
	static GameOver Screen => Find<GameOver> ();

	static void Finish (int current, int unlocked)
	{
		PlayerPrefs.SetString ("GameOver", "MissionCompleted");
		PlayerPrefs.SetInt ("CurrentEpisode", current);
		PlayerPrefs.SetInt ("UnlockedEpisodes", unlocked);
		Do ("load GameOver");
	}

	[Fact]
	public void Completing_the_highest_episode_unlocks_the_next_and_buttons_load_their_scenes ()
	{
		PlayerPrefs.SetInt ("Earning", 500);
		PlayerPrefs.SetInt ("TotalEarning", 1200);
		Finish (0, 0);
		Assert.True (Screen._Episode_Completed.activeSelf);
		Assert.False (Screen._Episode_Failed.activeSelf);
		Assert.Equal (1, Saved ("UnlockedEpisodes"));
		// Build leaves Next disabled, so this shows the screen itself enabled it.
		Assert.True (Screen.Next.interactable);
		Assert.Equal ("500", Screen.Earning.text);
		Assert.Equal ("1200", Screen._Total_Earning.text);
		Assert.Equal (1, Printed ("AdMob interstitial shown"));
		Do ("tap _Next_Episode");
		Assert.Equal (1, Saved ("CurrentEpisode"));
		Assert.Equal ("Episode1", Engine.scene);
		Do ("load GameOver", "tap Menu");
		Assert.Equal ("Menu", Engine.scene);
		Do ("load GameOver", "tap Restart");
		Assert.Equal ("Episode1", Engine.scene);
	}

	[Fact]
	public void Replaying_unlocks_nothing_but_enables_Next_and_unlocking_stops_at_20 ()
	{
		Finish (2, 5);
		Assert.Equal (5, Saved ("UnlockedEpisodes"));
		Assert.True (Screen.Next.interactable);
		// At 20 unlocked nothing more unlocks and Next stays disabled.
		Finish (20, 20);
		Assert.Equal (20, Saved ("UnlockedEpisodes"));
		Assert.False (Screen.Next.interactable);
	}

	[Fact]
	public void An_ad_comes_on_visits_0_3_and_6_only ()
	{
		// Eight loads show the interstitial on every third, visits 0, 3 and 6, while the unityAd
		// count rises by one each visit.
		for (int visit = 0; visit < 8; visit++)
			Do ("load GameOver");
		Assert.Equal (3, Printed ("AdMob interstitial shown"));
		Assert.Equal (8, Saved ("unityAd"));
	}
}
