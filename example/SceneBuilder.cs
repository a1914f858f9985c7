// The example host, the engine's part: builds the game's scene "Game" in code, as the saved scene
// holds it: persistent manager roots, and "GameRoot" that every load rebuilds.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register only maps the name "Game" to Build; Build makes the persistent roots, then BuildWindows
/// the menus, then BuildGameRoot the play field, and every object is parented through Make, so each
/// root object lands in roots.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// One Level, leaderboard and button row is built per entry, in this order: index 0 gets the
	/// legacy board, and the two button layouts in BuildWindows are spaced for eight entries.
	/// </summary>
	public static readonly string[] modes = { "Classic", "Dash", "Countdown", "Death Star", "High 5", "Fast", "Big", "King" };

	// The remote settings web app (the local stand-in); tests may change it before Host.Start.
	public static string webAppUrl = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("GSFU_PORT") ?? "8844") + "/exec";

	// Every root object built so far; Host.Find walks them (destroyed ones compare equal to null).
	public static readonly List<GameObject> roots = new List<GameObject>();

	public static void Register()
	{
		Engine.RegisterScene("Game", Build);
	}

	/// <summary>
	/// Only objects without a parent are added to roots; children are reached through them. The
	/// position is set after parenting, so x and y are local: under a UI root scaled 2/720 they are
	/// UI units. Objects made inactive are skipped by Host.Find until something activates them.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		else
			roots.Add(go);
		go.transform.localPosition = new Vector3(x, y, 0);
		go.transform.localScale = Vector3.one;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds the widget and sets its size in UI units; the caller sets text, colour or other fields
	/// on the returned component.
	/// </summary>
	static T Widget<T>(GameObject go, int width, int height) where T : UIWidget
	{
		T w = go.AddComponent<T>();
		w.width = width;
		w.height = height;
		return w;
	}

	/// <summary>
	/// Every label gets the same 300 by 40 box whatever its text.
	/// </summary>
	static GameObject Label(string name, Transform parent, float x, float y, string text, bool active = true)
	{
		GameObject go = Make(name, parent, x, y, active);
		Widget<UILabel>(go, 300, 40).text = text;
		return go;
	}

	/// <summary>
	/// A button is only a 160 by 60 sprite; what a tap does comes from the components the caller
	/// adds, which receive the OnPress and OnClick messages Host.Tap sends.
	/// </summary>
	static GameObject Button(string name, Transform parent, float x, float y)
	{
		GameObject go = Make(name, parent, x, y);
		Widget<UISprite>(go, 160, 60);
		return go;
	}

	/// <summary>
	/// The collider radius is half the sprite size, e.g. 64 gives 32; callers may override it
	/// afterwards, as the enemies do.
	/// </summary>
	static GameObject Sprite(string name, Transform parent, float x, float y, int size, string tag)
	{
		GameObject go = Make(name, parent, x, y);
		go.tag = tag;
		Widget<UISprite>(go, size, size);
		go.AddComponent<SphereCollider>().radius = size / 2f;
		return go;
	}

	/// <summary>
	/// The clip is built with only a name and a length in seconds, and the AudioSource is added to
	/// the same object the player component drives.
	/// </summary>
	static void Sound<T>(string name, Transform parent, float length) where T : PlayAudioClip
	{
		GameObject go = Make(name, parent);
		T play = go.AddComponent<T>();
		play.audioSource = go.AddComponent<AudioSource>();
		play.audioClip = new AudioClip(name, length);
	}

	/// <summary>
	/// The id is a fixed prefix plus the name with spaces removed and lowercased, e.g. "10 Games"
	/// ends in "10games".
	/// </summary>
	static T Achieve<T>(string name, GameObject manager) where T : Achievement
	{
		T a = Make(name, manager.transform).AddComponent<T>();
		a.id = "CgkI_ach_" + name.Replace(" ", string.Empty).ToLower();
		a.name = name;
		return a;
	}

	public static void Build()
	{
		// Set before any other object is built, so the languages are in place when the components
		// below are made.
		Localization.knownLanguages = new string[] { "English", "Français", "Español" };

		// Objects that live for the whole run, without being managers of their own.
		GameObject hovel = Make("Hovel", null);
		hovel.AddComponent<Hovel>();
		GSFUObscuredPrefs remote = Make("RemoteSettings", hovel.transform).AddComponent<GSFUObscuredPrefs>();
		// webAppUrl is read here, when Build runs, so changing it afterwards does not reach this
		// component.
		remote.androidWebApp = new GSFUData { url = webAppUrl, sheetKey = "samplegame-settings", sheetName = "Android" };
		remote.loadOnApplicationPause = true;
		Make("QuitOnEscape", hovel.transform).AddComponent<QuitOnEscape>();
		GameObject input = Make("InputManager", hovel.transform);
		Camera inputCamera = input.AddComponent<Camera>();
		// Size 1 matches the other cameras, so one world unit is half the view height.
		inputCamera.orthographicSize = 1;
		input.AddComponent<InputManager>().camera = inputCamera;

		// One Level per mode, each with its leaderboard.
		GameObject levelManager = Make("LevelManager", null);
		levelManager.AddComponent<LevelManager>();
		// Kept for BuildWindows, which makes a button and selection mark for each entry.
		Level[] levels = new Level[modes.Length];
		for (int i = 0; i < modes.Length; i++)
		{
			GameObject go = Make("Level " + modes[i], levelManager.transform);
			Level level = levels[i] = go.AddComponent<Level>();
			GameServicesLeaderboard board = go.AddComponent<GameServicesLeaderboard>();
			// Spaces are dropped and letters lowered, e.g. "Death Star" gives "deathstar" and
			// "High 5" gives "high5"; the board id appends this to its prefix.
			level.id = modes[i].Replace(" ", string.Empty).ToLower();
			level.name = board.name = modes[i];
			level.sceneName = "Game";
			level.leaderboard = board;
			board.id = "CgkI_samplegame_" + level.id;
			// Only the first mode takes over the best score of the single-mode version.
			board.legacy = i == 0;
			// Only Countdown gets a limit; BuildWindows later finds the timed level as the first
			// one with a limit above zero.
			if (modes[i] == "Countdown")
			{
				level.timeLimit = 30;
				level.timeReachedDelay = 0.5f;
			}
		}

		GameObject iap = Make("IAPManager", null);
		IAPManager iapManager = iap.AddComponent<IAPManager>();
		iapManager.licenseKey = "MIIBIjANBgkq-stand-in";
		IAPManagerProduct removeAds = Make("RemoveAdsProduct", iap.transform).AddComponent<IAPManagerProductRemoveAds>();
		removeAds.productId = "com.example.samplegame.removeads.nonconsumable";
		removeAds.isNonConsumable = true;
		IAPManagerProduct coins = Make("StarPackProduct", iap.transform).AddComponent<IAPManagerProduct>();
		coins.productId = "com.example.samplegame.starpack";
		// removeAds is also passed to BuildWindows, where the RemoveAds button buys it.
		iapManager.products = new List<IAPManagerProduct> { removeAds, coins };

		Make("GameServicesManager", null).AddComponent<GameServicesManager>();

		GameObject achievements = Make("AchievementManager", null);
		achievements.AddComponent<AchievementManager>();
		// Two thresholds of the same kind; they differ only by name and score.
		Achieve<AchievementScore>("Score 5", achievements).score = 5;
		Achieve<AchievementScore>("Score 10", achievements).score = 10;
		Achieve<AchievementDoubleScore>("Twice 5", achievements).score = 5;
		Achieve<AchievementGamesPlayed>("10 Games", achievements).gamesPlayed = 10;
		// A plain Achievement with no condition field; the Share button in the menu unlocks it by
		// this name.
		Achieve<Achievement>("Sharer", achievements);

		GameObject themes = Make("ThemeManager", null);
		ThemeManager themeManager = themes.AddComponent<ThemeManager>();
		themes.AddComponent<ToggleThemes>();
		themeManager.themes = new List<Theme>();
		// Colours pair with themeNames by index, so the two arrays must keep the same length and
		// order.
		Color[] colors = { new Color(0.55f, 0.8f, 0.95f, 1), new Color(0.1f, 0.1f, 0.25f, 1), new Color(0, 0, 0, 1), new Color(0.2f, 0.4f, 0.9f, 1) };
		string[] themeNames = { "Day", "Night", "Black", "Blue" };
		for (int i = 0; i < themeNames.Length; i++)
		{
			Theme theme = Make(themeNames[i], themes.transform).AddComponent<Theme>();
			theme.color = colors[i];
			themeManager.themes.Add(theme);
		}

		ReviewManager review = Make("ReviewManager", null).AddComponent<ReviewManager>();
		review.bundleName = "Sample Game";
		review.appleId = "000000000";
		// Both thresholds are handed to ReviewManager as set here.
		review.minBestScore = 3;
		review.minGamesPlayed = 5;

		GameObject socialObject = Make("SocialManager", null);
		SocialManager social = socialObject.AddComponent<SocialManager>();
		social.diffusion = socialObject.AddComponent<Diffusion>();
		social.bundleName = "Sample Game";
		social.hashtag = string.Empty;
		social.androidURL = "https://play.google.com/store/apps/details?id=com.example.samplegame";

		GoogleAnalytics analytics = Make("GoogleAnalytics", null).AddComponent<GoogleAnalytics>();
		analytics.trackingIdAndroid = "UA-00000000-1";
		analytics.trackingIdIOS = string.Empty;
		analytics.bundleName = "Sample Game";
		analytics.bundleVersion = "1.0";
		analytics.bundleIdentifier = "com.example.samplegame";

		// Ads: banner in the menu only, interstitials after rounds, Hovel's own window at start.
		GameObject ads = Make("AdManager", null);
		AdManager adManager = ads.AddComponent<AdManager>();
		// Added to the same object as AdManager.
		ads.AddComponent<AdBannerFrameRateThreshold>();
		adManager.showBannerOnStart = true;
		adManager.cacheInterstitialOnStart = true;
		AdMobHandler adMob = Make("AdMob", ads.transform).AddComponent<AdMobHandler>();
		adMob.AndroidBannerId = "ca-app-pub-0000/1111";
		adMob.AndroidInterstitialId = "ca-app-pub-0000/2222";
		// The handlers get different priority values: AdMob 2, Hovel's own window 0.
		adMob.priority = 2;
		adMob.isMoreAppsEnabled = false;
		adMob.showInterstitialOnApplicationPause = true;
		ChartboostHandler chartboost = Make("Chartboost", ads.transform).AddComponent<ChartboostHandler>();
		chartboost.AndroidAppId = "cb-app-0001";
		chartboost.AndroidSignature = "cb-signature-0001";
		chartboost.showInterstitialOnEscape = true;
		GameObject hovelAds = Make("HovelAds", ads.transform);
		HovelAdsHandler hovelHandler = hovelAds.AddComponent<HovelAdsHandler>();
		// The window starts inactive; Host.Show lists it only once it is active.
		hovelHandler.HovelAdWindow = Label("HovelAdWindow", hovelAds.transform, 0, 0, "More games!", false);
		hovelHandler.showInterstitialOnStart = true;
		hovelHandler.isInterstitialEnabled = false;
		hovelHandler.isMoreAppsEnabled = false;
		hovelHandler.priority = 0;
		// The list order is AdMob, Chartboost, Hovel.
		adManager.handlers = new List<AdManagerHandler> { adMob, chartboost, hovelHandler };
		GameObject adDebug = Make("AdDebug", ads.transform);
		AdManagerDebug debug = adDebug.AddComponent<AdManagerDebug>();
		debug.text = adDebug.AddComponent<Text>();
		debug.handler = adMob;
		debug.option = AdManagerDebugOption.interstitialCounter;
		// Of the two targets, InterstitialShown starts inactive and NoInterstitial active.
		AdManagerInsterstitialActivate shown = adDebug.AddComponent<AdManagerInsterstitialActivate>();
		shown.insterstitialEnabled = Make("InterstitialShown", adDebug.transform, 0, 0, false);
		shown.insterstitialDisabled = Make("NoInterstitial", adDebug.transform);

		// BuildWindows needs the levels and the remove-ads product made above; the play field
		// comes last.
		BuildWindows(levels, removeAds);
		BuildGameRoot();
	}

	// GameManager is the persistent UI: a UI root (2/720 scale) holding the windows.
	static void BuildWindows(Level[] levels, IAPManagerProduct removeAds)
	{
		GameObject ui = Make("GameManager", null);
		GameManager gm = ui.AddComponent<GameManager>();
		UIRoot uiRoot = ui.AddComponent<UIRoot>();
		// activeHeight is read here without being set first, unlike in BuildGameRoot, which
		// assigns 720 before scaling.
		ui.transform.localScale = Vector3.one * (2f / uiRoot.activeHeight);
		Transform t = ui.transform;

		// All five windows start inactive; GameManager holds the references used to show and hide
		// them.
		gm.LevelsWindow = Make("LevelsWindow", t, 0, 0, false);
		gm.MenuWindow = Make("MenuWindow", t, 0, 0, false);
		gm.HelpWindow = Make("HelpWindow", t, 0, 0, false);
		gm.GameWindow = Make("GameWindow", t, 0, 0, false);
		gm.PauseWindow = Make("PauseWindow", t, 0, 0, false);
		gm.LevelsWindow.AddComponent<UIWindowTweener>();
		gm.MenuWindow.AddComponent<UIWindowTweener>();

		// Levels: a button per mode with its selection mark, the chosen mode's name, Play.
		Transform lw = gm.LevelsWindow.transform;
		Label("LevelName", lw, 0, 280, string.Empty).AddComponent<UILabelLevelName>();
		for (int i = 0; i < levels.Length; i++)
		{
			// Two columns 240 apart, 80 down per pair: index 0 sits at (-120, 190), index 1 at
			// (120, 190), index 7 at (120, -50).
			GameObject b = Button(levels[i].name, lw, -120 + 240 * (i % 2), 190 - 80 * (i / 2));
			b.AddComponent<UIButtonSetLevel>().level = levels[i];
			UILevelActivate mark = b.AddComponent<UILevelActivate>();
			mark.level = levels[i];
			// Only the first mode's mark starts active at build time.
			mark.target = Make(levels[i].name + " Selected", b.transform, -90, 0, i == 0);
			Widget<UISprite>(mark.target, 20, 20);
		}
		Button("Play", lw, 0, -200).AddComponent<UIButtonLoadLevel>();

		// Menu: the round's scores, Retry, another mode, the services and options.
		Transform mw = gm.MenuWindow.transform;
		Label("MenuScore", mw, 0, 280, "0").AddComponent<UILabelScore>();
		Label("BestScore", mw, 0, 240, string.Empty).AddComponent<UILabelBestScore>().prefix = "Best ";
		Label("LastScore", mw, 0, 200, string.Empty).AddComponent<UILabelLastScore>().prefix = "Last ";
		GameObject newBest = Label("NewBest", mw, 0, 160, "New best!", false);
		GameObject noBest = Label("NoNewBest", mw, 0, 160, "Try again!", false);
		Label("Mode", mw, 0, 120, string.Empty).AddComponent<UILabelLevelName>();
		for (int i = 0; i < levels.Length; i++)
			Button(levels[i].name, mw, -315 + 90 * i, 70).AddComponent<UIButtonSetLevel>().level = levels[i];
		GameObject retry = Button("Retry", mw, 0, 0);
		retry.AddComponent<UIButtonLoadLevel>();
		UIWidgetPulse pulse = retry.AddComponent<UIWidgetPulse>();
		pulse.duration = 2f;
		// The pulse is given a two-second duration and a repeat rate of 0.25.
		pulse.repeatRate = 0.25f;
		Button("Leaderboards", mw, -180, -80).AddComponent<UIButtonShowLeaderboards>();
		Button("Achievements", mw, 0, -80).AddComponent<UIButtonShowAchievements>();
		GameObject share = Button("Share", mw, 180, -80);
		share.AddComponent<UIButtonShare>();
		UIButtonUnlockAchievement unlock = share.AddComponent<UIButtonUnlockAchievement>();
		// Matches the name given to the achievement in Build.
		unlock.name = "Sharer";
		GameObject reviewButton = Button("Review", mw, -180, -150);
		reviewButton.AddComponent<UIButtonAskForReview>();
		Button("RemoveAds", mw, 0, -150).AddComponent<UIButtonPurchase>().product = removeAds;
		GameObject moreApps = Button("MoreApps", mw, 180, -150);
		moreApps.AddComponent<UIButtonShowMoreApps>();
		UIButtonOpenURL site = Button("Website", mw, -180, -220).AddComponent<UIButtonOpenURL>();
		site.androidURL = "https://play.google.com/store/apps/developer?id=example";
		UIButtonLogEvent like = Button("Like", mw, 0, -220).AddComponent<UIButtonLogEvent>();
		like.category = "Menu";
		like.action = "Like";
		like.label = "Heart";
		like.value = 1;
		GameObject closeAd = Button("CloseAd", mw, 300, -250);
		closeAd.AddComponent<UIAdMobHideBanner>();
		// Deactivated after its component is added; closeWithBanner below is given it as target,
		// with state true.
		closeAd.SetActive(false);
		ActivateOnReviewed askUntilReviewed = gm.MenuWindow.AddComponent<ActivateOnReviewed>();
		askUntilReviewed.target = reviewButton;
		OnOSActive onOS = gm.MenuWindow.AddComponent<OnOSActive>();
		// The More Apps button is handed to OnOSActive rather than shown by default.
		onOS.target = moreApps;

		// The footer moves up by the banner's height while a banner shows.
		GameObject footer = Make("Footer", mw, 0, 0);
		// The offset component gets this UI root.
		footer.AddComponent<UIAdMobOffset>().uiRoot = uiRoot;
		GameObject sfx = Button("SFX", footer.transform, -180, -290);
		UIButtonOption sfxOption = sfx.AddComponent<UIButtonOption>();
		sfxOption.option = Options.Option.SFX;
		// The "on" label starts shown and the "off" label hidden.
		sfxOption.targetTrue = Label("SFX On", sfx.transform, 0, 0, "Sound on");
		sfxOption.targetFalse = Label("SFX Off", sfx.transform, 0, 0, "Sound off", false);
		Button("Theme", footer.transform, 0, -290).AddComponent<UIButtonTheme>();
		GameObject language = Button("Language", footer.transform, 180, -290);
		// Host.Tap moves a popup list to its next item, so a tap here cycles the value after the
		// current one.
		language.AddComponent<UIPopupList>();
		language.AddComponent<LanguageSelection>();

		Label("HelpText", gm.HelpWindow.transform, 0, 150, "Drag the square: catch the stars, dodge the rest");

		Transform gw = gm.GameWindow.transform;
		Label("Score", gw, 0, 300, "0").AddComponent<UILabelScore>();
		Button("Pause", gw, 320, 300).AddComponent<UIButtonPause>();
		// Starts hidden; countdownOnly below is given it as target.
		GameObject timeLimit = Make("TimeLimit", gw, 0, 260, false);
		GameObject bar = Make("TimeBar", timeLimit.transform, 0, 0);
		Widget<UISprite>(bar, 400, 12);
		// The bar gets three colours and a colour tween of 0.5 seconds.
		UIBarLevelTimeLimit barLimit = bar.AddComponent<UIBarLevelTimeLimit>();
		barLimit.tweenColor = bar.AddComponent<TweenColor>();
		barLimit.tweenColor.duration = 0.5f;
		barLimit.color1 = new Color(0.2f, 0.9f, 0.2f, 1);
		barLimit.color2 = new Color(1f, 0.85f, 0.1f, 1);
		barLimit.color3 = new Color(1f, 0.2f, 0.2f, 1);
		Label("TimeLeft", timeLimit.transform, 240, 0, "100").AddComponent<UILabelLevelTimeLimit>();
		// Starts hidden; onLimit below activates it when the limit is reached.
		GameObject timeUp = Label("TimeUp", gw, 0, 0, "Time's up!", false);

		Transform pw = gm.PauseWindow.transform;
		Label("Paused", pw, 0, 100, "Paused");
		Button("Resume", pw, 0, 0).AddComponent<UIButtonResume>();

		// Listeners that must hear the game while their windows are hidden.
		OnBestScoreActivate best = ui.AddComponent<OnBestScoreActivate>();
		best.targetTrue = newBest;
		best.targetFalse = noBest;
		ActivateOnTimeLimitReached onLimit = ui.AddComponent<ActivateOnTimeLimitReached>();
		onLimit.target = timeUp;
		onLimit.state = true;
		UILevelActivate countdownOnly = ui.AddComponent<UILevelActivate>();
		// Array.Find returns the first level with a limit, Countdown here, or null if no mode had
		// one.
		countdownOnly.level = Array.Find(levels, l => l.timeLimit > 0);
		countdownOnly.target = timeLimit;
		UIAdMobActive closeWithBanner = ui.AddComponent<UIAdMobActive>();
		closeWithBanner.target = closeAd;
		closeWithBanner.state = true;
	}

	// The play field, rebuilt by every load: UI root, camera, player, star, enemies, settings, rig.
	static void BuildGameRoot()
	{
		GameObject root = Make("GameRoot", null);
		UIRoot uiRoot = root.AddComponent<UIRoot>();
		uiRoot.activeHeight = 720;
		// With 720 the scale is 1/360, so a child at local y 360 is one world unit above the root.
		root.transform.localScale = Vector3.one * (2f / uiRoot.activeHeight);
		Transform t = root.transform;

		// Host.UICam finds the camera by this name; at the root's origin with size 1, one world
		// unit is 360 UI units, the factor Host.UIPoint uses.
		GameObject cam = Make("UICamera", t);
		cam.AddComponent<Camera>().orthographicSize = 1;
		cam.AddComponent<UICamera>();

		GameObject background = Make("Background", t);
		// Slightly larger than the 720-high UI in width and given the theme's colour.
		Widget<UISprite>(background, 740, 660);
		background.AddComponent<UIThemeGameObject>();

		GameObject player = Sprite("Player", t, 0, -150, 64, "Player");
		Player p = player.AddComponent<Player>();
		p.sprite = player.GetComponent<UISprite>();
		// Matches the 64-unit sprite built just above.
		p.size = 64;
		PlayerInput drag = player.AddComponent<PlayerInput>();
		drag.obj = player;
		// The drag component moves the player object and uses its sprite.
		drag.sprite = p.sprite;

		GameObject starObject = Sprite("Star", t, 150, 100, 40, "Star");
		Star star = starObject.AddComponent<Star>();
		star.tweenAlpha = starObject.AddComponent<TweenAlpha>();
		star.tweenAlpha.from = 1;
		star.tweenAlpha.to = 0;
		star.tweenAlpha.duration = 3;
		// The fade runs from opaque to clear over three seconds but starts disabled.
		star.tweenAlpha.enabled = false;

		EnemyManager enemies = Make("EnemyManager", t).AddComponent<EnemyManager>();
		enemies.speedOverTime = 0.2f;
		enemies.speedOverTimeMax = 1.5f;
		// Each row is x, y, speedX, speedY for one enemy, in UI units and speeds.
		float[,] start = { { -250, 220, 0.22f, -0.18f }, { 250, 220, -0.18f, -0.22f }, { -250, -220, 0.2f, 0.16f }, { 250, -200, -0.22f, 0.18f }, { 0, 250, 0.15f, -0.22f } };
		for (int i = 0; i < 5; i++)
		{
			GameObject go = Sprite("Enemy" + (i + 1), t, start[i, 0], start[i, 1], 48, "Enemy");
			// Narrower than the 24 that the 48-unit sprite would give.
			go.GetComponent<SphereCollider>().radius = 22;
			Enemy enemy = go.AddComponent<Enemy>();
			enemy.sprite = go.GetComponent<UISprite>();
			enemy.speedX = start[i, 2];
			enemy.speedY = start[i, 3];
			// The enemy is added to the manager's list whether or not it starts active.
			enemies.enemies.Add(enemy);
			// Only the first four start active; Enemy5 is skipped by Host.Find until something
			// activates it.
			go.SetActive(i < 4);
		}

		// The same 0.2 as the enemy manager's speedOverTime.
		Make("GameSettings", t).AddComponent<GameSettings>().speedOverTime = 0.2f;

		GameObject rig = Make("Root2D", t);
		rig.AddComponent<Root2D>();
		GameObject camera2D = Make("Camera2D", rig.transform);
		camera2D.AddComponent<Camera>().orthographicSize = 1;
		Camera2D c2d = camera2D.AddComponent<Camera2D>();
		camera2D.AddComponent<FixedCameraWidth>();
		// The 2D camera follows the player's transform.
		camera2D.AddComponent<SmoothFollow>().target = player.transform;
		GameObject ground = Make("Ground", rig.transform);
		Widget<UISprite>(ground, 740, 40);
		ground.AddComponent<UIThemeGameObject>();
		Anchor2D anchor = ground.AddComponent<Anchor2D>();
		anchor.camera2D = c2d;
		// Root2D calls UpdateAnchor at start, which moves the ground to the bottom edge of this
		// camera's view.
		anchor.anchor = Camera2D.Anchor.BottomCenter;

		Transform sounds = Make("Sounds", t).transform;
		// Each sound gets its own object under Sounds, with the length given here.
		Sound<PlayAudioOnScoreUpdate>("StarSound", sounds, 0.2f);
		Sound<PlayAudioOnMilestone>("MilestoneSound", sounds, 0.5f);
		Sound<PlayAudioOnDie>("DieSound", sounds, 0.6f);
		Sound<PlayAudioOnBestScore>("BestScoreSound", sounds, 1f);
	}
}
