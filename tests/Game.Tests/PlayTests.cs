using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Prefs key of the Classic leaderboard's score history. Tests seed it before Start and read it
	/// back; the history is stored newest first.
	/// </summary>
	const string ClassicScores = "Leaderboard.CgkI_samplegame_classic.Scores";
	const string RemoveAdsId = "com.example.samplegame.removeads.nonconsumable";

	/// <summary>
	/// Counts each OnPurchaseSucceeded call, so a test can tell whether and how often billing
	/// granted the product.
	/// </summary>
	class Probe : IAPManagerProduct
	{
		public int granted;
		public override void OnPurchaseSucceeded() { granted++; }
	}

	/// <summary>
	/// Local position, so the player and targets are compared in their parent's space; Find fails
	/// the test if the object is not active.
	/// </summary>
	static Vector3 At(string name) { return Find(name).transform.localPosition; }

	/// <summary>
	/// Calls Host.Find directly rather than Find, so a missing or hidden object yields false
	/// instead of failing the test.
	/// </summary>
	static bool Shown(string name) { return Host.Find(name) != null; }

	static bool Unlocked(string name) { return Get<Achievement>(name).isUnlocked(); }

	/// <summary>
	/// Escaping makes brackets such as those in "[AdMob]" match literally.
	/// </summary>
	int Count(string text) { return Regex.Matches(console.ToString(), Regex.Escape(text)).Count; }

	/// <summary>Drags the player so that it ends on the target (the player moves 1.25 times the finger).</summary>
	void DragTo(string target)
	{
		// The finger goes 0.8 of the way, so the player moves 0.8 × 1.25 = 1.0 of it: from x 0
		// toward a target at x 100, the finger stops at 80 and the player lands on 100.
		// InvariantCulture keeps the decimal point a dot whatever the machine's culture.
		Vector3 a = At("Player"), b = At(target);
		Run(string.Format(CultureInfo.InvariantCulture, "drag Player {0} {1}", a.x + (b.x - a.x) * 0.8f, a.y + (b.y - a.y) * 0.8f));
	}

	/// <summary>Runs into an enemy and waits for the menu.</summary>
	void Die()
	{
		DragTo("Enemy1");
		// The menu is not up at the moment of death; it appears within this 0.4 s.
		Run("wait 0.4");
	}

	/// <summary>Stands in a product that records grants, as a game's own product script would.</summary>
	static Probe Swap(string name)
	{
		IAPManagerProduct old = Get<IAPManagerProduct>(name);
		Probe p = old.gameObject.AddComponent<Probe>();
		// Copying the id and kind makes billing treat the probe exactly as the product it
		// replaces.
		p.productId = old.productId;
		p.isNonConsumable = old.isNonConsumable;
		// Taking over the same list slot means the manager now calls the probe; the old component
		// stays on the object.
		IAPManager.instance.products[IAPManager.instance.products.IndexOf(old)] = p;
		return p;
	}

	/// <summary>Picking a mode marks and names it, and a mark enabled later shows it; Play loads the scene with that mode's settings.</summary>
	[Fact]
	public void ChoosingAModeLoadsItWithItsSettings()
	{
		Start();
		Run("tap King");
		Assert.Equal("King", Level.current.name);
		Assert.Equal("King", Text("LevelName"));
		Assert.True(Shown("King Selected"));
		Assert.False(Shown("Classic Selected"));
		// Hiding the mark while the component is off and then enabling it again checks that
		// enabling re-applies the current selection.
		UILevelActivate kingMark = Get<UILevelActivate>("King");
		kingMark.enabled = false;
		kingMark.target.SetActive(false);
		kingMark.enabled = true;
		Assert.True(Shown("King Selected"));
		Run("tap Play", "wait 0.3");
		Assert.True(Level.current.isLoaded);
		Assert.True(Shown("HelpWindow") && Shown("GameWindow"));
		Assert.False(Shown("LevelsWindow"));
		Assert.True(Get<Star>("Star").deathStar);
		Assert.True(Shown("Enemy5"));
		// Compared to 3 decimal places.
		Assert.Equal(0.33f, Get<Enemy>("Enemy1").speedX, 3);
		Assert.Equal(64, Get<Player>("Player").sprite.width);
		Run("tap Player");
		Die();
		// Choosing a mode from the menu renames it there; Retry then reloads with Big's settings:
		// a wider sprite and collider, no death star, no Enemy5 and slower enemies.
		Run("tap Big");
		Assert.Equal("Big", Text("Mode"));
		Run("tap Retry", "wait 0.3");
		Assert.Equal(100, Get<Player>("Player").sprite.width);
		Assert.Equal(50f, Get<SphereCollider>("Player").radius);
		Assert.False(Get<Star>("Star").deathStar);
		Assert.False(Shown("Enemy5"));
		Assert.Equal(0.22f, Get<Enemy>("Enemy1").speedX, 3);
	}

	/// <summary>A round from the first press through drags, a star and an enemy hit to the menu.</summary>
	[Fact]
	public void ARoundPlaysFromFirstPressToTheMenu()
	{
		Start();
		Run("tap Play", "wait 0.5");
		// Snapshot taken before the first press, to show below that enemies move once play starts.
		Vector3 enemy = At("Enemy1");
		Assert.False(Level.current.isPlaying);
		Run("tap Player");
		Assert.True(Level.current.isPlaying);
		Assert.False(Shown("HelpWindow"));
		Assert.NotEqual(enemy, At("Enemy1"));
		// Finger x 80 moves the player to 100 (80 × 1.25).
		Run("drag Player 80 -150");
		Assert.Equal(100f, At("Player").x, 0);
		// A drag far past the edge stops the player at x -337, and a scale x of -1 shows it facing
		// left.
		Run("drag Player -1000 0");
		Assert.Equal(-337f, At("Player").x, 0);
		Assert.Equal(37.5f, At("Player").y, 1);
		Assert.Equal(-1f, Find("Player").transform.localScale.x);
		Vector3 star = At("Star");
		DragTo("Star");
		Assert.Equal(1, Level.current.Score());
		Assert.Equal("1", Text("Score"));
		// The star is taken and reappears more than 80 units from where it was.
		Assert.True(Vector3.Distance(star, At("Star")) > 80);
		DragTo("Enemy1");
		Assert.False(Get<Player>("Player").isAlive);
		Assert.True(Level.current.isGameOver);
		Assert.Equal(1, Level.current.LastScore());
		Assert.False(Shown("MenuWindow"));
		Run("wait 0.4");
		Assert.Equal("1", Text("MenuScore"));
		Assert.Equal("Best 1", Text("BestScore"));
		Assert.Equal("Last 1", Text("LastScore"));
		// A score of 1 beats the empty history, so NewBest shows; in the second round a 0 shows
		// NoNewBest and keeps Best 1.
		Assert.True(Shown("NewBest") && !Shown("NoNewBest"));
		Run("tap Retry", "wait 0.3", "tap Player");
		Die();
		Assert.Equal("Last 0", Text("LastScore"));
		Assert.Equal("Best 1", Text("BestScore"));
		Assert.True(Shown("NoNewBest") && !Shown("NewBest"));
	}

	/// <summary>In Death Star the player dies 3 s after the last star taken.</summary>
	[Fact]
	public void DeathStarKillsThreeSecondsAfterTheLastPickup()
	{
		Start();
		Play("Death Star");
		// With every enemy hidden, only the star timer can end this round.
		foreach (Enemy e in EnemyManager.instance.enemies)
			e.gameObject.SetActive(false);
		DragTo("Star");
		Run("wait 2");
		// The second pickup comes 2 s after the first, so the checks below prove the 3 s are
		// counted from the latest pickup: 2.6 s later the first is 4.6 s old and play goes on.
		DragTo("Star");
		Assert.Equal(2, Level.current.Score());
		Run("wait 2.6");
		Assert.True(Level.current.isPlaying);
		// 2.6 + 0.4 = 3.0 s after the last pickup, the player dies.
		Run("wait 0.4");
		Assert.False(Get<Player>("Player").isAlive);
		Assert.True(Level.current.isGameOver);
	}

	/// <summary>Countdown's clock runs while playing, shows on bar and label, and ends the round.</summary>
	[Fact]
	public void CountdownRunsOutAndEndsTheRound()
	{
		Start();
		Run("tap Countdown", "tap Play", "wait 0.5");
		Level level = Level.current;
		// The clock stays at zero until the first press.
		Assert.Equal(0f, level.timeElapsed);
		Assert.True(Shown("TimeLimit"));
		Assert.False(Shown("TimeUp"));
		Run("tap Player", "wait 1");
		Assert.InRange(level.timeElapsed, 1f, 1.1f);
		// With the 30 s limit, 1 s gone leaves 29/30 = 96.67 %, shown truncated as "96".
		Assert.Equal("96", Text("TimeLeft"));
		// The bar is 400 wide at 100 % and shrinks with the remaining percentage, cut to an int.
		Assert.Equal((int)(400 * level.timeRemainingPercent / 100), Get<UISprite>("TimeBar").width);
		float t = level.timeElapsed;
		Run("tap Pause", "wait 1");
		Assert.Equal(t, level.timeElapsed);
		Run("tap Resume");
		// Jumping near the 30 s limit lets a 0.2 s wait run it out.
		level.timeElapsed = 29.9f;
		Run("wait 0.2");
		Assert.True(level.isTimeLimitReached && level.isGameOver);
		Assert.True(Shown("TimeUp"));
		Assert.Equal("0", Text("TimeLeft"));
		UIBarLevelTimeLimit bar = Get<UIBarLevelTimeLimit>("TimeBar");
		// At time-up the bar's colour tween heads to its third colour.
		Assert.Equal(bar.color3, bar.tweenColor.to);
		Assert.False(Shown("MenuWindow"));
		Run("wait 0.8");
		Assert.True(Shown("MenuWindow"));
		Assert.Equal("Last 0", Text("LastScore"));
	}

	/// <summary>A best made signed out waits as pending through a failed sign-in, goes up on sign-in, and a higher service best comes down.</summary>
	[Fact]
	public void ScoresKeepHistoryAndSyncWithTheLeaderboardOnSignIn()
	{
		Start();
		// The service holds a best of 7 while the player is signed out, so this round's 1 cannot
		// be submitted.
		PlayGameServices.submitScore("CgkI_samplegame_classic", 7, string.Empty);
		PlayGameServices.signOut();
		Play("Classic");
		DragTo("Star");
		Die();
		GameServicesLeaderboard board = Get<GameServicesLeaderboard>("Level Classic");
		Assert.True(board.isPending());
		Assert.Equal(new List<int> { 1 }, ObscuredPlayerPrefs.GetIntList(ClassicScores));
		Assert.Equal(0, Count("score 1 submitted"));
		int failed = 0;
		// The handler is removed right after use so it counts only this one offline sign-in
		// attempt.
		GameServicesManager.AuthenticationFailedHandler onFailed = () => failed++;
		GameServicesManager.onAuthenticationFailed += onFailed;
		Run("offline", "tap Leaderboards", "online");
		GameServicesManager.onAuthenticationFailed -= onFailed;
		Assert.Equal(1, failed);
		Assert.True(board.isPending());
		// Online, the same tap signs in, submits the pending 1 and brings the service's higher 7
		// into local history, placed first.
		Run("tap Leaderboards");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Contains("score 1 submitted to CgkI_samplegame_classic (best 7)", console.ToString());
		Assert.False(board.isPending());
		Assert.Equal(7, board.BestScore());
		Assert.Equal(new List<int> { 7, 1 }, ObscuredPlayerPrefs.GetIntList(ClassicScores));
		// Once signed in, the tap shows all leaderboards.
		Run("tap Leaderboards");
		Assert.Contains("all leaderboards shown (1 with a score)", console.ToString());
	}

	/// <summary>Achievements come from the service at sign-in, from play, from games played and from a button.</summary>
	[Fact]
	public void AchievementsUnlockFromServicePlayAndButton()
	{
		// Before Start: signed in, with Score 10 already unlocked on the service and nine seeded
		// Classic games, the newest being a 5.
		PlayGameServices.authenticate();
		PlayGameServices.unlockAchievement("CgkI_ach_score10", false);
		ObscuredPlayerPrefs.SetIntList(ClassicScores, new List<int> { 5, 0, 0, 0, 0, 0, 0, 0, 0 });
		Start();
		Assert.True(Unlocked("Score 10"));
		// A 5 in history alone does not unlock Score 5 at start.
		Assert.False(Unlocked("Score 5"));
		Play("Classic");
		// Setting 4 and taking a star gives exactly 5 during play, which unlocks Score 5; Twice 5
		// also unlocks with the seeded last score of 5.
		Level.current.SetScore(4);
		DragTo("Star");
		Assert.True(Unlocked("Score 5") && Unlocked("Twice 5"));
		Assert.True(Get<Achievement>("Score 5").isUnlockedLocally());
		Assert.Contains("achievement unlocked: CgkI_ach_score5", console.ToString());
		Assert.False(Unlocked("10 Games"));
		Die();
		// The end of this tenth game unlocks 10 Games.
		Assert.True(Unlocked("10 Games"));
		Run("tap Share", "wait 1.9");
		// Sharer unlocks between 1.9 s and 2.1 s after Share is tapped.
		Assert.False(Unlocked("Sharer"));
		Run("wait 0.2");
		Assert.True(Unlocked("Sharer"));
		Run("tap Achievements");
		// Five: Score 10, Score 5, Twice 5, 10 Games and Sharer.
		Assert.Contains("achievements shown (5 unlocked)", console.ToString());
	}

	/// <summary>The pause button, Escape and going to the background pause play; Resume resumes; Escape twice quits.</summary>
	[Fact]
	public void PauseResumeAndBackKey()
	{
		Start();
		Play("Classic");
		Run("tap Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PauseWindow") && Shown("GameWindow"));
		Vector3 enemy = At("Enemy1");
		Run("wait 0.5");
		// With the time scale at 0, enemies stay still.
		Assert.Equal(enemy, At("Enemy1"));
		Run("tap Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("PauseWindow"));
		Run("key escape");
		Assert.True(Shown("PauseWindow"));
		Assert.Contains("toast: Press again to quit", console.ToString());
		// An app pause and resume during play leaves the game paused rather than resuming it.
		Run("tap Resume", "pause", "resume");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("PauseWindow"));
		// The 3.1 s wait lets the earlier press lapse, so this escape only toasts again; the next
		// one, within the window, quits.
		Run("tap Resume", "wait 3.1", "key escape");
		Assert.False(Engine.quitRequested);
		Assert.Equal(2, Count("toast: Press again to quit"));
		Run("key escape");
		Assert.True(Engine.quitRequested);
	}

	/// <summary>No banner offline; the menu banner, its offset and close button, paced interstitials after rounds, back-key, app-pause and more-apps ads.</summary>
	[Fact]
	public void AdsShowInTheMenuAfterRoundsAndOnBackAndPause()
	{
		// The footer offset checked below is for this screen size.
		Engine.SetScreenSize(2560, 1440);
		// Offline at start: no banner, no start ad window and NoInterstitial.
		Engine.internetReachability = NetworkReachability.NotReachable;
		Start();
		Run("wait 1.1");
		Assert.False(AdMob.isBannerVisible);
		Assert.False(Shown("HovelAdWindow"));
		Assert.True(Shown("NoInterstitial") && !Shown("InterstitialShown"));
		Run("online");
		Play("Classic");
		Die();
		Assert.True(AdMob.isBannerVisible);
		// The banner raises the footer to y 50; closing it puts the footer back at 0.
		Assert.Equal(50f, At("Footer").y, 1);
		Run("tap CloseAd");
		Assert.False(AdMob.isBannerVisible);
		Assert.Equal(0f, At("Footer").y);
		Assert.False(Shown("CloseAd"));
		// The round raised the interstitial counter without showing one.
		Assert.Equal(1, AdManager.instance.interstitialCounter);
		Assert.Equal(0, Count("[AdMob] interstitial shown"));
		// Returning from the background shows an AdMob interstitial.
		Run("pause", "resume");
		Assert.Equal(1, Count("[AdMob] interstitial shown"));
		Run("key escape");
		Assert.Contains("[Chartboost] interstitial shown at None", console.ToString());
		Run("tap MoreApps");
		Assert.Contains("[Chartboost] more apps shown at None", console.ToString());
		Run("tap Retry", "wait 0.3", "tap Player");
		Die();
		Assert.True(AdMob.isBannerVisible);
		Assert.Equal(1, Count("[AdMob] interstitial shown"));
		// The 5 s wait covers the minimum gap between attempts; this third round shows the second
		// AdMob interstitial and resets the counter.
		Run("wait 5", "tap Retry", "wait 0.3", "tap Player");
		Die();
		Assert.Equal(2, Count("[AdMob] interstitial shown"));
		Assert.Equal(0, AdManager.instance.interstitialCounter);
		Assert.True(Shown("InterstitialShown") && !Shown("NoInterstitial"));
	}

	/// <summary>A new best after enough games asks for a review; the review button asks too; Yes marks reviewed 2 s after the store opens.</summary>
	[Fact]
	public void ReviewPromptAfterABestAndFromTheButton()
	{
		// Four seeded games, best 2; this round's 3 beats it.
		ObscuredPlayerPrefs.SetIntList(ClassicScores, new List<int> { 2, 0, 0, 0 });
		Start();
		Play("Classic");
		Level.current.SetScore(2);
		DragTo("Star");
		Die();
		Run("wait 0.1");
		Assert.Equal(new[] { "Yes", "No" }, EtceteraAndroid.alertButtons);
		Assert.Contains("alert \"Rate Sample Game?\"", console.ToString());
		Assert.Equal(1, ReviewManager.instance.AskCount());
		// This round leaves the interstitial counter at 0, whereas in the ads test a round leaves
		// it at 1.
		Assert.Equal(0, AdManager.instance.interstitialCounter);
		// Answering No leaves the Review button in the menu.
		Run("alert 2");
		Assert.True(Shown("Review"));
		Run("tap Review");
		Assert.Equal(new[] { "Yes, rate it!", "Maybe later" }, EtceteraAndroid.alertButtons);
		// Yes opens the store; the game counts as reviewed only once 2 s have passed, and then the
		// button goes.
		Run("alert 1", "wait 1.9");
		Assert.Contains("Play Store review page opened", console.ToString());
		Assert.False(ReviewManager.instance.HasBeenReviewed());
		Run("wait 0.2");
		Assert.True(ReviewManager.instance.HasBeenReviewed());
		Assert.False(Shown("Review"));
	}

	/// <summary>The purchase button gets an unpaid answer; an owned remove-ads product comes back from inventory and removes the banner and interstitials; restore grants owned products.</summary>
	[Fact]
	public void PurchasesAreUnpaidAndOwnedOnesComeBack()
	{
		Start();
		Play("Classic");
		Die();
		// Swapped before purchasing so any grant to the star pack is counted.
		Probe pack = Swap("StarPackProduct");
		Run("tap RemoveAds");
		Assert.Contains("[Billing] purchase of " + RemoveAdsId + " not completed: unpaid", console.ToString());
		Assert.True(AdMob.isBannerVisible);
		GoogleIAB.SetOwned(RemoveAdsId);
		GoogleIAB.SetOwned(pack.productId);
		// With both products owned, the failed purchase's inventory answer restores remove-ads:
		// the banner goes but the pack is not granted.
		Run("tap RemoveAds");
		Assert.False(AdMob.isBannerVisible);
		Assert.Equal(0, pack.granted);
		for (int round = 0; round < 2; round++)
		{
			Run("wait 5", "tap Retry", "wait 0.3", "tap Player");
			Die();
		}
		Assert.False(AdMob.isBannerVisible);
		// The counter still rises each round to 3, yet with ads removed none is shown.
		Assert.Equal(3, AdManager.instance.interstitialCounter);
		Assert.Equal(0, Count("[AdMob] interstitial shown"));
		IAPManager.instance.RestoreCompletedTransactions();
		// Restore grants the owned pack once.
		Assert.Equal(1, pack.granted);
	}

	/// <summary>A leaderboard keeps its history newest first with best, last, sum, average, count and decimals, rejects a score past its limit; SmallerIsBetter takes the lowest score as best.</summary>
	[Fact]
	public void LeaderboardHistoryAndFormat()
	{
		Start();
		Leaderboard dash = Get<Leaderboard>("Level Dash"), big = Get<Leaderboard>("Level Big");
		Assert.Equal(0f, dash.AverageScore());
		foreach (int s in new[] { 4, 10, 1 })
		{
			dash.SetScore(s);
			dash.SubmitScore();
		}
		// Newest first: submitting 4, 10, 1 stores 1, 10, 4. Sum 15 over 3 gives the average of 5.
		Assert.Equal(new List<int> { 1, 10, 4 }, ObscuredPlayerPrefs.GetIntList(dash.Key() + ".Scores"));
		Assert.Equal(1, dash.LastScore());
		Assert.Equal(10, dash.BestScore());
		Assert.Equal(15, dash.SumOfAllScores());
		Assert.Equal(5f, dash.AverageScore());
		// A score above maxLimit is dropped: the count stays 3 and it is not a best.
		dash.SubmitScore(dash.maxLimit + 1);
		Assert.Equal(3, dash.ScoresCount());
		Assert.False(dash.isBestScore);
		dash.decimalPlaces = 2;
		// With 2 decimals 1234 reads "12.34" and the best of 10 reads "0.1", with the trailing
		// zero dropped.
		Assert.Equal("12.34", dash.formatScore(1234));
		Assert.Equal("0.1", dash.prettyBestScore());
		dash.decimalPlaces = 0;
		Assert.Equal("1234", dash.formatScore(1234));
		big.ordering = Leaderboard.Ordering.SmallerIsBetter;
		// SaveScore puts 4 in history without a submit, so the session averages only 7 and 2, (7 +
		// 2) / 2 = 4.5, while the full history gives (4 + 7 + 2) / 3.
		big.SaveScore(4);
		big.SetScore(7);
		big.SubmitScore();
		Assert.False(big.isBestScore);
		Assert.Equal(4, big.BestScore());
		big.SetScore(2);
		big.SubmitScore();
		Assert.True(big.isBestScore);
		Assert.Equal(4.5f, big.AverageSessionScore());
		Assert.Equal(13f / 3, big.AverageScore());
	}

	/// <summary>The single-mode version's best ("scoreManager.bestScore") joins the first mode's history only.</summary>
	[Fact]
	public void LegacyBestJoinsTheFirstMode()
	{
		// The single-mode version's best is read from this key.
		ObscuredPlayerPrefs.SetInt("scoreManager.bestScore", 12);
		Start();
		Play("Classic");
		Die();
		Assert.Equal("Best 12", Text("BestScore"));
		// The old 12 is added to Classic's history after this round's 0; Dash gets nothing.
		Assert.Equal(new List<int> { 0, 12 }, ObscuredPlayerPrefs.GetIntList(ClassicScores));
		Assert.Equal(0, Get<Leaderboard>("Level Dash").BestScore());
	}

	/// <summary>The level clock counts only at full speed while playing, a zero limit never ends a round, percentages are of the limit.</summary>
	[Fact]
	public void LevelTimeLimitRules()
	{
		Start();
		Level countdown = Get<Level>("Level Countdown");
		// 7.5 s of Countdown's 30 s limit is 25 % elapsed and 75 % remaining.
		countdown.timeElapsed = 7.5f;
		Assert.Equal(25f, countdown.timeElapsedPercent);
		Assert.Equal(75f, countdown.timeRemainingPercent);
		Assert.False(countdown.isTimeLimitReached);
		countdown.timeElapsed = 30;
		Assert.True(countdown.isTimeLimitReached);
		Play("Classic");
		Level classic = Level.current;
		float t = classic.timeElapsed;
		// At half speed the clock does not move.
		Time.timeScale = 0.5f;
		Run("wait 0.2");
		Assert.Equal(t, classic.timeElapsed);
		Time.timeScale = 1;
		// Classic has no limit: even 1000 s never ends the round.
		classic.timeElapsed = 1000;
		Run("wait 0.1");
		Assert.True(classic.timeElapsed > 1000);
		Assert.False(classic.isTimeLimitReached);
		Assert.True(classic.isPlaying);
	}

	/// <summary>Interstitial pacing by request count, min and max timers and cache frequency; nothing offline or with ads removed.</summary>
	[Fact]
	public void InterstitialPacing()
	{
		Start();
		Run("wait 0.1");
		AdManager ads = AdManager.instance;
		// Counter 2 with 5 s since the last attempt: the next call shows, then resets the counter.
		ads.interstitialCounter = 2;
		ads.timeSinceLastInterstitialAttempt = 5;
		ads.ShowInterstitial();
		Assert.Equal(1, Count("[AdMob] interstitial shown"));
		Assert.Equal(0, ads.interstitialCounter);
		ads.timeSinceLastInterstitialAttempt = 5;
		// Right after a show nothing is cached, so each call requests another ad instead.
		ads.ShowInterstitial();
		Assert.Equal(1, Count("[AdMob] interstitial requested"));
		ads.ShowInterstitial();
		Assert.Equal(2, Count("[AdMob] interstitial requested"));
		Run("wait 0.1");
		// Once the requested ad has loaded, this call raises the counter to 3 but shows nothing,
		// the last attempt being too recent; after 5 s the next call shows.
		ads.ShowInterstitial();
		Assert.Equal(3, ads.interstitialCounter);
		Assert.Equal(1, Count("[AdMob] interstitial shown"));
		Run("wait 5");
		ads.ShowInterstitial();
		Assert.Equal(2, Count("[AdMob] interstitial shown"));
		// 60 s since the last interstitial makes this call show one from Chartboost.
		ads.timeSinceLastInterstitial = 60;
		ads.timeSinceLastInterstitialAttempt = 5;
		ads.ShowInterstitial();
		Assert.Contains("[Chartboost] interstitial shown at None", console.ToString());
		Run("offline");
		ads.interstitialCounter = 5;
		ads.timeSinceLastInterstitialAttempt = 5;
		ads.ShowInterstitial();
		// Offline the counter still rises but nothing shows.
		Assert.Equal(6, ads.interstitialCounter);
		Assert.Equal(2, Count("[AdMob] interstitial shown"));
		Run("online");
		// With ads removed, banner, show and cache calls do nothing: no banner, and both counts
		// stay at 2.
		ads.SetAdsRemoved(true);
		Assert.False(AdMob.isBannerVisible);
		ads.ShowBanner();
		ads.ShowInterstitial();
		ads.CacheInterstitial();
		Assert.False(AdMob.isBannerVisible);
		Assert.Equal(2, Count("[AdMob] interstitial shown"));
		Assert.Equal(2, Count("[AdMob] interstitial requested"));
	}

	/// <summary>The next interstitial goes to the cached, enabled handler of highest priority, then fewer shows, then list order.</summary>
	[Fact]
	public void InterstitialHandlerChoice()
	{
		Start();
		AdManager ads = AdManager.instance;
		AdMobHandler adMob = Get<AdMobHandler>("AdMob");
		ChartboostHandler chartboost = Get<ChartboostHandler>("Chartboost");
		HovelAdsHandler hovel = Get<HovelAdsHandler>("HovelAds");
		// At start only Chartboost has a cached ad; 0.1 s later AdMob's has loaded and is chosen.
		Assert.Same(chartboost, ads.GetNextInterstitialHandler());
		Run("wait 0.1");
		Assert.Same(adMob, ads.GetNextInterstitialHandler());
		chartboost.priority = 2;
		Assert.Same(adMob, ads.GetNextInterstitialHandler());
		adMob.showInterstitialCounter = 1;
		// Since raising Chartboost's priority to 2 left AdMob chosen, both stand at 2; one AdMob
		// show hands the choice to Chartboost.
		Assert.Same(chartboost, ads.GetNextInterstitialHandler());
		hovel.isInterstitialEnabled = true;
		hovel.priority = 3;
		// An enabled handler with priority 3 wins.
		Assert.Same(hovel, ads.GetNextInterstitialHandler());
		hovel.isInterstitialEnabled = false;
		chartboost.isInterstitialEnabled = false;
		Assert.Same(adMob, ads.GetNextInterstitialHandler());
		ads.ShowInterstitialImmediate(true);
		// After AdMob's cached ad is shown, with the others disabled, no handler qualifies.
		Assert.Null(ads.GetNextInterstitialHandler());
	}

	/// <summary>The review prompt's conditions and counters.</summary>
	[Fact]
	public void ReviewConditionsAndCounters()
	{
		Start();
		ReviewManager review = ReviewManager.instance;
		Leaderboard board = Level.current.leaderboard;
		// A fifth game ending in a new best of 3 is the first ask; the next ask is moved to game
		// 10.
		foreach (int s in new[] { 1, 1, 1, 1, 3 })
		{
			board.SetScore(s);
			board.SubmitScore();
		}
		Assert.True(review.AskForReview());
		Assert.Equal(1, review.AskCount());
		Assert.Equal(10, review.AskForReviewAtGame());
		// Offline, the alert that appears offers only Ok, and a further ask fails without raising
		// the count.
		Run("offline", "wait 0.2");
		Assert.Equal(new[] { "Ok" }, EtceteraAndroid.alertButtons);
		review.SetAskForReviewAtGame(5);
		Assert.False(review.AskForReview());
		Assert.Equal(1, review.AskCount());
		Run("online");
		review.SetAskCount(3);
		Assert.True(review.AskForReview());
		review.SetAskForReviewAtGame(5);
		Assert.False(review.AskForReview());
		review.SetAskCount(0);
		board.SetScore(2);
		board.SubmitScore();
		// 2 is not a new best over 3, so no ask.
		Assert.False(review.AskForReview());
		board.SetScore(9);
		board.SubmitScore();
		// After Don't ask again, even a new best of 9 does not ask.
		EtceteraAndroidManager.PressDontAskAgain();
		Assert.False(review.AskForReview());
		Assert.Equal(0, review.AskCount());
	}

	/// <summary>Score achievements need the exact score during play or the best at submit; DoubleScore also needs the last score.</summary>
	[Fact]
	public void AchievementUnlockRules()
	{
		Start();
		Level level = Level.current;
		level.SetScore(6);
		Assert.False(Unlocked("Score 5"));
		// An exact score of 5 during play unlocks Score 5, but 6 does not.
		level.SetScore(5);
		Assert.True(Unlocked("Score 5"));
		Assert.False(Unlocked("Twice 5"));
		level.SubmitScore();
		Assert.False(Unlocked("Twice 5"));
		level.SetScore(11);
		Assert.False(Unlocked("Twice 5") || Unlocked("Score 10"));
		// Twice 5 and Score 10 wait for the submit of 11, with 5 as the last score.
		level.SubmitScore();
		Assert.True(Unlocked("Twice 5") && Unlocked("Score 10"));
	}

	/// <summary>Billing answers unpaid for both kinds; only a failed non-consumable asks the inventory again.</summary>
	[Fact]
	public void BillingAnswersUnpaid()
	{
		Start();
		Probe pack = Swap("StarPackProduct");
		// A failed consumable purchase does not ask the inventory; the one query counted is the
		// one from start-up.
		IAPManager.instance.PurchaseProduct(pack);
		Assert.Contains("[Billing] purchase of com.example.samplegame.starpack not completed: unpaid", console.ToString());
		Assert.Equal(1, Count("[Billing] inventory"));
		// A failed non-consumable asks the inventory again.
		IAPManager.instance.PurchaseProduct(Get<IAPManagerProduct>("RemoveAdsProduct"));
		Assert.Equal(2, Count("[Billing] inventory"));
		Assert.Equal(0, pack.granted);
		Assert.False(AdManager.instance.GetAdsRemoved());
	}
}
