/*
 * Loads the game once and checks what start-up does: the levels window, a delayed start ad,
 * sign-in, an analytics view, a billing inventory query and remote settings.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	/// <summary>The scene loads and every start-up service runs.</summary>
	[Fact]
	public void StartShowsLevelsSignsInLoadsSettingsAndShowsStartAd()
	{
		Start();
		Run("wait 0.5");
		Assert.NotNull(Host.Find("LevelsWindow"));
		Assert.Null(Host.Find("HovelAdWindow"));
		// The start ad window appears between 0.5 s and 1.1 s after start.
		Run("wait 0.6");
		Assert.NotNull(Host.Find("HovelAdWindow"));
		Assert.True(PlayGameServices.isSignedIn());
		string log = console.ToString();
		Assert.Contains("[analytics] hit: t=appview cd=Start Menu", log);
		Assert.Contains("[Billing] inventory", log);
		Assert.Equal(3, ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_SHOW_FREQUENCY", 0));
	}
}
