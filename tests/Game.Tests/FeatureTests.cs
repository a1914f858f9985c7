/*
 * Runs the game scene through the GameTest harness and checks one feature per test. Each test
 * calls Start, drives the game with Run scripts (tap, wait, drag, mouse, pause, resume) and then
 * checks objects fetched with Get, Find or Host.Find, and the text the game writes to console.
 * Fresh returns only the console output added since its last call, so each log assertion sees one
 * step at a time. Remote settings come from the JSON rows file at rowsPath: Rows edits that file,
 * and a pause followed by a resume makes the game load it again. Tests that subscribe to static
 * events remove their handlers in finally blocks so the handlers cannot fire in later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using UnityEditor;
using UnityEngine;
using Xunit;

/// <summary>
/// An empty asset type, used only as the type that ScriptableObjectUtility.CreateAsset makes in
/// HelpersForTheGameScripts.
/// </summary>
public class GameNote : ScriptableObject { }

public class FeatureTests : GameTest
{
	/// <summary>
	/// Offset into the console text that Fresh has already handed out; it starts at 0 for each test
	/// instance.
	/// </summary>
	int mark;

	/// <summary>
	/// Cuts the console text from mark to its end and moves mark to the end. For example, with
	/// console "ab" and mark 0, Fresh returns "ab" and sets mark to 2; once the console reads
	/// "abcd", the next call returns "cd".
	/// </summary>
	string Fresh()
	{
		string all = console.ToString(), text = all.Substring(mark);
		mark = all.Length;
		return text;
	}

	/// <summary>
	/// The tests treat one call as one played round that ends in game over, since they then expect
	/// DieSound and the GameOver analytics hit.
	/// </summary>
	void Round(string button)
	{
		Run("tap " + button, "wait 0.5", "drag Player 150 100", "wait 0.5");
	}

	/// <summary>
	/// Takes key/value pairs and overwrites the value of each existing row with that key. First
	/// throws when no row has the key, and an odd number of arguments runs past the array, so only
	/// whole pairs on existing keys work. The game sees the change only on its next load.
	/// </summary>
	static void Rows(params string[] keyValues)
	{
		JsonArray rows = JsonNode.Parse(File.ReadAllText(rowsPath)).AsArray();
		for (int i = 0; i < keyValues.Length; i += 2)
			rows.OfType<JsonObject>().First(r => (string)r["key"] == keyValues[i])["value"] = keyValues[i + 1];
		File.WriteAllText(rowsPath, rows.ToJsonString());
	}

	/// <summary>Remote rows reach ObscuredPlayerPrefs, every reader re-reads them on a reload, SaveData stores a row.</summary>
	[Fact]
	public void RemoteSettingsReachTheirReadersAndSaveDataStoresARow()
	{
		Start();
		Round("Play");
		AdManager ads = AdManager.instance;
		AdMobHandler adMob = Get<AdMobHandler>("AdMob");
		ChartboostHandler chartboost = Get<ChartboostHandler>("Chartboost");
		AdBannerFrameRateThreshold fps = Get<AdBannerFrameRateThreshold>("AdManager");
		// These first values come from the rows file as the game loaded it at Start.
		Assert.Equal(3, ads.interstitialShowFrequency);
		Assert.True(chartboost.isMoreAppsEnabled);
		Assert.NotNull(Host.Find("Review"));
		// All six rows change before one reload, so a single pause/resume checks every reader at
		// once.
		Rows("INTERSTITIAL_SHOW_FREQUENCY", "4", "ADMOB_PRIORITY", "7", "CHARTBOOST_PRIORITY", "6", "CHARTBOOST_ENABLE_MORE_APPS", "False", "DISABLE_BANNER_FRAMERATE", "30", "ENABLE_REVIEW_TO_ACTIVATE", "False");
		// Pausing and resuming makes the game fetch the rows again, as the assertions below rely
		// on.
		Run("pause", "resume");
		Assert.Equal(4, ads.interstitialShowFrequency);
		Assert.Equal(7, adMob.priority);
		Assert.Equal(6, chartboost.priority);
		Assert.False(chartboost.isMoreAppsEnabled);
		Assert.Equal(30, fps.disableBannerFrameRate);
		Assert.Null(Host.Find("Review"));
		// The value contains a space and '&', which would split a query string if unescaped, so
		// the assertion below proves it arrives whole.
		Get<GSFUObscuredPrefs>("RemoteSettings").SaveData("TOP PLAYER", "Ann & Bo");
		Run("wait 0.05");
		JsonNode row = JsonNode.Parse(File.ReadAllText(rowsPath)).AsArray().First(r => (string)r["key"] == "TOP PLAYER");
		Assert.Equal("Ann & Bo", (string)row["value"]);
	}

	/// <summary>The SFX button toggles and keeps Options.SFX, swaps its labels, and the round's sounds play only with SFX on; the milestone sound plays on reaching the last score.</summary>
	[Fact]
	public void SfxOptionTogglesKeepsAndGatesTheSounds()
	{
		Start();
		Round("Play");
		string log = Fresh();
		Assert.Contains("[audio] play StarSound", log);
		Assert.Contains("[audio] play BestScoreSound", log);
		Assert.Contains("[audio] play DieSound", log);
		// This first round must not play the milestone sound.
		Assert.DoesNotContain("MilestoneSound", log);
		Run("tap SFX");
		Assert.False(Options.Get(Options.Option.SFX));
		Assert.NotNull(Host.Find("SFX Off"));
		Assert.Null(Host.Find("SFX On"));
		Round("Retry");
		// With SFX off, the whole round writes no audio line at all.
		Assert.DoesNotContain("[audio]", Fresh());
		Assert.NotNull(Host.Find("SFX Off"));
		Run("tap SFX");
		Round("Retry");
		log = Fresh();
		Assert.Contains("[audio] play MilestoneSound", log);
		Assert.Contains("[audio] play DieSound", log);
		Assert.True(Options.Get(Options.Option.SFX));
		// After these two saves the last kept score is 1 while the best is 9. The next round,
		// which scores 1, then reaches the last score without a new best and must still play the
		// milestone sound.
		Level.current.leaderboard.SaveScore(9);
		Level.current.leaderboard.SaveScore(1);
		Round("Retry");
		Assert.Contains("[audio] play MilestoneSound", Fresh());
	}

	/// <summary>The kept theme colours the themed widgets, a new best flashes the themes and ends on the one before, the Theme button moves on and is kept.</summary>
	[Fact]
	public void ThemesAreKeptToggledAndFlashedOnANewBest()
	{
		// Set before Start so the game reads it on startup; index 1 is the Night theme, as the
		// next assertion shows.
		ObscuredPlayerPrefs.SetInt("ThemeManager.Theme", 1);
		Start();
		Color night = Get<Theme>("Night").color;
		Assert.Equal("Night", Theme.current.name);
		Run("tap Play", "wait 0.5");
		Assert.Equal(night, Get<UISprite>("Background").color);
		Assert.Equal(night, Get<UISprite>("Ground").color);
		Run("drag Player 150 100");
		List<string> seen = new List<string>();
		// Samples the theme every 0.02 s for 1.2 s after the new best, so the flash is caught
		// while it runs and after it settles.
		for (int i = 0; i < 60; i++)
		{
			Run("wait 0.02");
			seen.Add(Theme.current.name);
		}
		Assert.Contains("Day", seen);
		Assert.Contains("Blue", seen);
		Assert.DoesNotContain("Black", seen);
		Assert.Equal("Night", seen.Last());
		// One tap moves from index 1 (Night) to index 2 (Black), and that index is what gets kept.
		Run("tap Theme");
		Assert.Equal("Black", Theme.current.name);
		Assert.Equal(new Color(0, 0, 0, 1), Get<UISprite>("Background").color);
		Assert.Equal(2, ObscuredPlayerPrefs.GetInt("ThemeManager.Theme", -1));
	}

	/// <summary>Share hides the banner, writes the screenshot, opens the share intent with the built message, shows the banner again; without a screenshot it shares at once.</summary>
	[Fact]
	public void ShareTakesAScreenshotAndSharesTheScoreMessage()
	{
		string shot = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
		// Deleted first so that File.Exists later proves this tap wrote the screenshot.
		File.Delete(shot);
		Start();
		Round("Play");
		Round("Retry");
		Fresh();
		Run("tap Share", "wait 0.2");
		string log = Fresh();
		// IndexOf gives -1 for a missing line. Requiring 0 <= hidden < shown < share therefore
		// also proves that all three lines were written, in this order.
		int hidden = log.IndexOf("[AdMob] banner hidden"), shown = log.IndexOf("[AdMob] banner shown"), share = log.IndexOf("share sheet");
		Assert.True(0 <= hidden && hidden < shown && shown < share, log);
		Assert.Contains("Sample Game: I scored 1 on #samplegame. My best is 1! iOS - https://itunes.apple.com/app/sample-game/id000000000 Android - https://play.google.com/store/apps/details?id=com.example.samplegame + image " + shot, log);
		Assert.True(File.Exists(shot));
		Assert.True(AdMob.isBannerVisible);
		File.Delete(shot);
		// Without a screenshot the share should follow the tap at once, with no wait.
		Get<SocialManager>("SocialManager").takeScreenShot = false;
		Run("tap Share");
		Assert.Contains("share sheet", Fresh());
		Assert.True(AdMob.isBannerVisible);
	}

	/// <summary>The start screen, game-over and Like events reach the collector with the unique id, which the next start reuses.</summary>
	[Fact]
	public void AnalyticsHitsReachTheCollectorWithTheKeptUniqueId()
	{
		Start();
		// The game itself creates and stores the id during Start.
		string id = PlayerPrefs.GetString("UniqueID");
		Assert.Contains("[analytics] hit: t=appview cd=Start Menu ec= ea= cid=" + id, Fresh());
		Round("Play");
		Assert.Contains("[analytics] hit: t=event cd= ec=Classic.GameOver ea=1 cid=" + id, Fresh());
		Run("tap Like");
		Assert.Contains("[analytics] hit: t=event cd= ec=Menu ea=Like cid=" + id, Fresh());
		// After both resets the id is written back, so the second Start should reuse it instead of
		// generating a new one.
		Engine.Reset();
		PluginStandIns.Reset();
		PlayerPrefs.SetString("UniqueID", id);
		Start();
		string log = Fresh();
		Assert.DoesNotContain("Generated Unique ID", log);
		Assert.Contains("cd=Start Menu ec= ea= cid=" + id, log);
	}

	/// <summary>The language popup lists the known languages and a tap switches Localization.language.</summary>
	[Fact]
	public void LanguagePopupListsAndSwitchesLanguages()
	{
		Start();
		Round("Play");
		UIPopupList list = Get<UIPopupList>("Language");
		Assert.Equal(new[] { "English", "Français", "Español" }, list.items);
		Assert.Equal("English", list.value);
		// Each tap moves to the next item in the list.
		Run("tap Language");
		Assert.Equal("Français", Localization.language);
		Run("tap Language");
		Assert.Equal("Español", Localization.language);
	}

	/// <summary>Website opens its Android URL, OnOSActive shows its target on Android, UIWidgetPulse blinks Retry when its draw hits.</summary>
	[Fact]
	public void OpenUrlOsActiveAndWidgetPulse()
	{
		Start();
		GameObject moreApps = GameManager.instance.MenuWindow.GetComponent<OnOSActive>().target;
		// Hidden first, so activeSelf being true after the round proves OnOSActive showed it.
		moreApps.SetActive(false);
		Round("Play");
		Assert.True(moreApps.activeSelf);
		Run("tap Website");
		Assert.Contains("[device] open URL: https://play.google.com/store/apps/developer?id=example", Fresh());
		Run("wait 2.5");
		GameObject retry = Find("Retry");
		UISprite widget = retry.GetComponent<UISprite>();
		int draws = 0;
		// Toggles Retry off and on every 0.02 s so the pulse draws again each time. The loop stops
		// once the widget is disabled (the blink began) or after 100 tries; the InRange check
		// demands that it neither blinked at once nor never blinked.
		while (widget.enabled && draws < 100)
		{
			retry.SetActive(false);
			retry.SetActive(true);
			Run("wait 0.02");
			draws++;
		}
		Assert.InRange(draws, 2, 99);
		// The blink shows the widget 0.25 s later and hides it again after a further 0.25 s.
		Run("wait 0.25");
		Assert.True(widget.enabled);
		Run("wait 0.25");
		Assert.False(widget.enabled);
		Run("wait 1.6");
		// After the blinking ends, the widget must stay enabled for 30 steps of 0.02 s.
		for (int i = 0; i < 30; i++)
		{
			Run("wait 0.02");
			Assert.True(widget.enabled);
		}
	}

	/// <summary>Camera2D and FixedCameraWidth size the camera from the screen, Camera2D anchors it, Root2D anchors the ground, SmoothFollow follows the player, centred or at its top edge.</summary>
	[Fact]
	public void CameraRigSizesAnchorsAndFollows()
	{
		Engine.SetScreenSize(720, 1280);
		Start();
		Camera2D rig = Get<Camera2D>("Camera2D");
		Camera cam = rig.GetComponent<Camera>();
		// The camera's half-height is height/width, so its half-width stays at one unit. For
		// 720×1280 that gives 1280/720 ≈ 1.7778; for 1280×720 below it gives 720/1280 = 0.5625.
		Assert.Equal(1280f / 720f, cam.orthographicSize, 4);
		Anchor2D ground = Get<Anchor2D>("Ground");
		Assert.Contains(ground, Get<Root2D>("Root2D").anchors);
		// The ground sits on the camera's bottom edge, at minus the half-height.
		Assert.Equal(-cam.orthographicSize, ground.transform.position.y, 4);
		Engine.SetScreenSize(1280, 720);
		Run("wait 0.02");
		Assert.Equal(0.5625f, cam.orthographicSize, 4);
		rig.anchor = Camera2D.Anchor.BottomCenter;
		rig.yOffset = 0.5f;
		rig.UpdateCamera();
		// With a BottomCenter anchor the centre rises by the half-height plus the offset, so the
		// bottom edge sits at 0.5: 0.5625 + 0.5 = 1.0625.
		Assert.Equal(0.5625f + 0.5f, rig.transform.position.y, 4);
		Vector3 player = Find("Player").transform.position;
		Run("wait 0.1");
		float y = rig.transform.position.y;
		// After 0.1 s SmoothFollow has moved the camera towards the player but not reached it, so
		// y lies between the player and just under 1.0625.
		Assert.InRange(y, player.y + 0.1f, 1.06f);
		Run("wait 1.5");
		Assert.Equal(player.y, rig.transform.position.y, 2);
		Assert.Equal(player.x, rig.transform.position.x, 2);
		Get<SmoothFollow>("Camera2D").anchor = SmoothFollow.Anchor.TopCenter;
		Run("wait 1.5");
		// With TopCenter the camera's top edge sits on the player, so its centre is the player's y
		// minus the half-height.
		Assert.Equal(player.y - cam.orthographicSize, rig.transform.position.y, 2);
	}

	/// <summary>InputManager raises press once, hover every frame and release once for touches and the mouse, and tracks cursorPosition.</summary>
	[Fact]
	public void InputManagerRaisesPressHoverReleaseAndTracksTheCursor()
	{
		Start();
		int press = 0, hover = 0, release = 0;
		InputManager.OnPressHandler p = () => press++;
		InputManager.OnHoverHandler h = () => hover++;
		InputManager.OnReleaseHandler r = () => release++;
		InputManager.onPress += p;
		InputManager.onHover += h;
		InputManager.onRelease += r;
		try
		{
			Run("wait 1", "tap Classic");
			Assert.Equal((1, 1, 1), (press, hover, release));
			// The cursor is tracked in world units, not screen pixels.
			Assert.True(InputManager.cursorPosition == new Vector3(-120f / 360f, 190f / 360f, 0));
			Run("mouse 960 540", "wait 0.05");
			// Holding the mouse adds one press, while hover rises on every frame of the wait.
			Assert.Equal((2, 5, 1), (press, hover, release));
			Assert.True(InputManager.cursorPosition == new Vector3(320f / 360f, 0.5f, 0));
			Run("mouse up");
			Assert.Equal((2, 5, 2), (press, hover, release));
			// While the game is paused, input raises no events.
			GameManager.instance.Pause();
			Run("mouse 100 100");
			Assert.Equal((2, 5, 2), (press, hover, release));
		}
		finally
		{
			// The events are static, so the handlers are removed even when an assertion fails,
			// keeping them out of other tests.
			InputManager.onPress -= p;
			InputManager.onHover -= h;
			InputManager.onRelease -= r;
		}
	}

	/// <summary>The helpers the game's scripts use, on the scene's objects.</summary>
	[Fact]
	public void HelpersForTheGameScripts()
	{
		Start();
		Transform star = Find("Star").transform;
		star.SetLocalX(10);
		star.SetLocalY(20);
		star.SetLocalZ(3);
		// Vector3 == allows a tiny tolerance, so float noise does not fail the check.
		Assert.True(star.localPosition == new Vector3(10, 20, 3));
		star.SetX(1);
		star.SetY(-1);
		// SetX and SetY leave z as it was, which is why the expected value reuses position.z.
		Assert.True(star.position == new Vector3(1, -1, star.position.z));
		star.SetLocalScaleX(-1);
		star.SetLocalScaleY(2);
		Assert.True(star.localScale == new Vector3(-1, 2, 1));
		star.eulerAngles = new Vector3(20, 30, 0);
		star.SetRotationZ(90);
		// The angles are compared as text rounded to one decimal, so rounding error from the
		// conversion to angles and back is ignored.
		Assert.Equal("(20.0, 30.0, 90.0)", star.eulerAngles.ToString());
		Transform arm = new GameObject("Arm").transform;
		arm.parent = star;
		arm.localEulerAngles = new Vector3(10, 40, 50);
		arm.SetLocalRotationX(15);
		arm.SetLocalRotationZ(25);
		Assert.Equal("(15.0, 40.0, 25.0)", arm.localEulerAngles.ToString());
		Find("Sounds").SetActiveChildrenRecursively(false);
		Assert.Null(Host.Find("StarSound"));
		Find("Sounds").SetActiveChildrenRecursively(true);
		star.MoveObject(Vector3.zero, new Vector3(2, 0, 0), 30);
		Assert.Equal(1, star.position.x, 3);

		MonoBehaviour host = Get<Star>("Star");
		bool animated = false, played = false, faded = false;
		host.StartCoroutine(star.gameObject.AddComponent<Animation>().Play("Spin", () => animated = true));
		AudioSource source = Get<AudioSource>("StarSound");
		host.StartCoroutine(source.PlayClip(Get<PlayAudioClip>("StarSound").audioClip, () => played = true));
		Assert.Contains("[audio] play StarSound", Fresh());
		Get<AudioSource>("DieSound").PlayRandomClip(new[] { Get<PlayAudioClip>("DieSound").audioClip });
		Assert.Contains("[audio] play DieSound", Fresh());
		host.StartCoroutine(Get<AudioSource>("MilestoneSound").FadeOut(Get<PlayAudioClip>("MilestoneSound").audioClip, 0.5f, () => faded = true));
		// At 0.3 s only the clip has finished; the animation and the 0.5 s fade finish by 0.6 s.
		Run("wait 0.3");
		Assert.False(animated || faded);
		Assert.True(played);
		Run("wait 0.3");
		Assert.True(animated && faded);
		Assert.True(Get<AudioSource>("MilestoneSound").volume <= 0);

		MonoBehaviourBase timer = Find("Hovel").AddComponent<MonoBehaviourBase>();
		bool paused = false, invoked = false;
		int repeats = 0;
		// Pause sets timeScale to 0 for 0.5 real seconds. The RealInvoke calls still fire during
		// that time, and repeating every 0.1 s over about 0.6 s gives 5 or 6 calls.
		timer.Pause(0.5f, () => paused = true);
		timer.RealInvoke(0.2f, () => invoked = true);
		timer.RealInvokeRepeating(0.1f, () => repeats++);
		Assert.Equal(0, Time.timeScale);
		Run("wait 0.3");
		Assert.True(invoked);
		Assert.False(paused);
		Run("wait 0.3");
		Assert.True(paused);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(repeats, 5, 6);
		// Destroyed so the repeating call stops before later steps.
		UnityEngine.Object.Destroy(timer);

		Assert.Same(Get<Player>("Player"), Find("Player").GetSafeComponent<Player>());
		// When the component is missing, GetSafeComponent gives null and logs the error checked
		// below.
		Assert.Null(Find("Player").GetSafeComponent<Star>());
		Assert.Contains("Error: Expected to find component of type Star but found none", Fresh());

		// The second asset gets the " 1" suffix because the first name is already taken.
		string[] assets = { Path.GetFullPath("Assets/New GameNote.asset"), Path.GetFullPath("Assets/New GameNote 1.asset") };
		// Cleared first, so IsType below proves that CreateAsset selected the new asset.
		Selection.activeObject = null;
		ScriptableObjectUtility.CreateAsset<GameNote>();
		ScriptableObjectUtility.CreateAsset<GameNote>();
		Assert.True(File.Exists(assets[0]) && File.Exists(assets[1]));
		Assert.Contains("type: GameNote", File.ReadAllText(assets[1]));
		Assert.IsType<GameNote>(Selection.activeObject);
		Array.ForEach(assets, File.Delete);
		// This non-recursive delete works only on an empty folder, so both files must be gone
		// first.
		Directory.Delete("Assets");

		LevelManager duplicate = new GameObject("LevelManager 2").AddComponent<LevelManager>();
		// A second LevelManager removes itself; the destroyed object compares equal to null in
		// Unity style.
		Assert.True(duplicate == null);
		Assert.Equal(8, LevelManager.instance.levels.Count);
		Menu created = Menu.instance;
		Assert.True(created != null);
		Assert.Equal(HideFlags.HideAndDontSave, created.gameObject.hideFlags);
		Player player = Player.instance;
		Run("tap Play");
		// Starting a round replaces the Player: the old instance is destroyed and instance now
		// refers to the scene's current one.
		Assert.True(player == null);
		Assert.Same(Get<Player>("Player"), Player.instance);
	}

	/// <summary>ObscuredPlayerPrefs parses remote text with fallbacks, stores values obscured, and HasBeenFalse sticks after a false.</summary>
	[Fact]
	public void ObscuredPrefsParseFallBackObscureAndRememberFalse()
	{
		Start();
		Assert.Equal(3, ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_SHOW_FREQUENCY", 0));
		Assert.Equal(0.05f, ObscuredPlayerPrefs.GetStringAsFloat("INTERSTITIAL_SHOW_DELAY", 1));
		Assert.True(ObscuredPlayerPrefs.GetStringAsBool("ENABLE_GAME_BANNER", false));
		Assert.Equal(7, ObscuredPlayerPrefs.GetStringAsInt("NO_SUCH_KEY", 7));
		// Text that does not parse as the requested type gives the fallback: "True" is no int, and
		// "3" is no bool.
		Assert.Equal(7, ObscuredPlayerPrefs.GetStringAsInt("ENABLE_GAME_BANNER", 7));
		Assert.Equal(2f, ObscuredPlayerPrefs.GetStringAsFloat("ENABLE_GAME_BANNER", 2));
		Assert.False(ObscuredPlayerPrefs.GetStringAsBool("INTERSTITIAL_SHOW_FREQUENCY", false));
		// The raw PlayerPrefs entries must not hold the plain text.
		Assert.NotEqual("3", PlayerPrefs.GetString("INTERSTITIAL_SHOW_FREQUENCY"));
		Assert.DoesNotContain("True", PlayerPrefs.GetString("ENABLE_GAME_BANNER"));
		Assert.False(ObscuredPlayerPrefs.HasBeenFalse("ENABLE_REVIEW_TO_ACTIVATE"));
		Rows("ENABLE_REVIEW_TO_ACTIVATE", "False");
		Run("pause", "resume");
		Assert.True(ObscuredPlayerPrefs.HasBeenFalse("ENABLE_REVIEW_TO_ACTIVATE"));
		Rows("ENABLE_REVIEW_TO_ACTIVATE", "True");
		Run("pause", "resume");
		Assert.True(ObscuredPlayerPrefs.GetStringAsBool("ENABLE_REVIEW_TO_ACTIVATE", false));
		// Once a false has been seen, HasBeenFalse stays true even after the value turns back to
		// True.
		Assert.True(ObscuredPlayerPrefs.HasBeenFalse("ENABLE_REVIEW_TO_ACTIVATE"));
	}

	/// <summary>A refused connection, unparsable JSON and "Incorrect Password." each raise onLoadDataFailed and leave the settings untouched.</summary>
	[Fact]
	public void RemoteSettingsFailuresAreReportedAndChangeNothing()
	{
		// Grabs a free port and stops listening on it, so the game's first load meets a refused
		// connection.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		SceneBuilder.webAppUrl = url + "exec";
		List<string> failures = new List<string>();
		GSFUBase.OnLoadDataFailedHandler onFailed = failures.Add;
		GSFUBase.onLoadDataFailed += onFailed;
		HttpListener server = new HttpListener();
		string body = null;
		try
		{
			Start();
			// Single also proves that Start reported exactly one failure.
			Assert.StartsWith("Connection error after", Assert.Single(failures));
			server.Prefixes.Add(url);
			server.Start();
			// Answers every request with whatever body holds at that moment; each body is set
			// before the reload that should read it.
			Task.Run(() =>
			{
				while (server.IsListening)
				{
					HttpListenerContext c = server.GetContext();
					byte[] b = Encoding.UTF8.GetBytes(body);
					c.Response.OutputStream.Write(b, 0, b.Length);
					c.Response.Close();
				}
			});
			// Truncated JSON, which must give the parse failure.
			body = "[{\"key\": \"INTERSTITIAL_SHOW_FREQUENCY\", ";
			Run("pause", "resume");
			body = "\"Incorrect Password.\"";
			Run("pause", "resume");
			// Skip(1) drops the refused-connection message from Start.
			Assert.Equal(new[] { "Data error: could not parse retrieved data as json.", "Connection error: Incorrect Password." }, failures.Skip(1));
			Assert.False(PlayerPrefs.HasKey("INTERSTITIAL_SHOW_FREQUENCY"));
			// The frequency stays at 5, not the 3 from the rows file, since no load in this test
			// succeeded.
			Assert.Equal(5, AdManager.instance.interstitialShowFrequency);
		}
		finally
		{
			GSFUBase.onLoadDataFailed -= onFailed;
			server.Close();
		}
	}

	/// <summary>Every option has its default (all on but AdsRemoved) and Toggle flips the kept value.</summary>
	[Fact]
	public void OptionsDefaultAndToggle()
	{
		Start();
		foreach (Options.Option option in Enum.GetValues(typeof(Options.Option)))
		{
			// AdsRemoved is the only option that defaults to off.
			bool on = option != Options.Option.AdsRemoved;
			Assert.Equal(on, Options.Get(option));
			Options.Toggle(option);
			Assert.Equal(!on, Options.Get(option));
			Assert.Equal(!on, ObscuredPlayerPrefs.GetBool("GameManager.Options." + option, on));
			// Toggled back so each option leaves the kept state as it found it.
			Options.Toggle(option);
			Assert.Equal(on, Options.Get(option));
		}
	}

	/// <summary>GameSettings gives each mode its star, enemy count, enemy speed and speed-up, and player size.</summary>
	[Theory]
	[InlineData("Classic", false, 4, 1f, 0.2f, 64)]
	[InlineData("Dash", false, 4, 1f, 0.5f, 64)]
	[InlineData("Countdown", false, 4, 1f, 0.2f, 64)]
	[InlineData("Death Star", true, 4, 1f, 0.2f, 64)]
	[InlineData("High 5", false, 5, 1f, 0.2f, 64)]
	[InlineData("Fast", false, 4, 1.5f, 0.2f, 64)]
	[InlineData("Big", false, 4, 1f, 0.2f, 100)]
	[InlineData("King", true, 5, 1.5f, 0.2f, 64)]
	public void GameSettingsAppliesEachMode(string mode, bool deathStar, int enemies, float speed, float speedOverTime, int size)
	{
		Start();
		Run("tap " + mode, "tap Play", "wait 0.1");
		Assert.Equal(mode, Level.current.name);
		Assert.Equal(deathStar, Get<Star>("Star").deathStar);
		Assert.Equal(enemies, Get<EnemyManager>("EnemyManager").enemies.Count(e => e.gameObject.activeSelf));
		// The base speed is 0.22 times the mode's factor; for example Fast gives 0.22 × 1.5 =
		// 0.33.
		Assert.Equal(0.22f * speed, Get<Enemy>("Enemy1").speedX, 4);
		Assert.Equal(speedOverTime, Enemy.speedOverTime);
		Assert.Equal(size, Get<UISprite>("Player").width);
		// The collider radius is half the sprite width: 64 gives 32, and Big's 100 gives 50.
		Assert.Equal(size / 2f, Get<SphereCollider>("Player").radius);
	}
}
