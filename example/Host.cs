// The example host, the engine's part: starts the scene and acts as the player would, one typed
// command at a time, with frames run between them; Show draws the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
	public const float Step = 1f / 60f;

	static Vector3 mouse;

	public static void Start()
	{
		SceneBuilder.Register();
		Application.LoadLevel("Game");
		Engine.Frame(Step);
	}

	// Runs one command line and then one frame (wait runs its own frames, quit none); returns the
	// text of show or a complaint, else empty.
	public static string Run(string command)
	{
		string[] w = command.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return string.Empty;
		string rest = string.Join(" ", w, 1, w.Length - 1);
		string output = string.Empty;
		try
		{
			output = Command(w, rest);
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
		{
			output = "bad command: " + command;
		}
		if (w[0] != "wait" && w[0] != "quit")
			Engine.Frame(Step);
		return output;
	}

	static string Command(string[] w, string rest)
	{
		string output = string.Empty;
		switch (w[0])
		{
			case "wait":
				float fps = w.Length > 2 ? Number(w[2]) : 60f;
				int frames = Math.Max(1, (int)Math.Round(Number(w[1]) * fps));
				for (int i = 0; i < frames; i++)
					Engine.Frame(1f / fps);
				break;
			case "quit":
				Application.Quit();
				break;
			case "show":
				output = Show();
				break;
			case "tap":
				output = Tap(rest);
				break;
			case "drag":
				output = w.Length < 4 ? "usage: drag NAME X Y" : Drag(string.Join(" ", w, 1, w.Length - 3), Number(w[w.Length - 2]), Number(w[w.Length - 1]));
				break;
			case "key":
				KeyCode key;
				if (Enum.TryParse(rest, true, out key))
					Engine.KeyDown(key);
				else
					output = "unknown key: " + rest;
				break;
			case "mouse":
				bool down = rest != "up";
				if (down)
					mouse = new Vector3(Number(w[1]), Number(w[2]), 0);
				Engine.SetMouse(mouse, down);
				break;
			case "pause":
			case "resume":
				Engine.ApplicationPause(w[0] == "pause");
				break;
			case "offline":
			case "online":
				Engine.internetReachability = w[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
				break;
			case "alert":
				if (!EtceteraAndroid.PressAlertButton(int.Parse(rest)))
					output = "no alert button " + rest;
				break;
			default:
				output = "unknown command: " + string.Join(" ", w);
				break;
		}
		return output;
	}

	// The active object of that name (the first found, persistent roots first), or null.
	public static GameObject Find(string name)
	{
		SceneBuilder.roots.RemoveAll(r => r == null);
		foreach (GameObject root in SceneBuilder.roots)
		{
			GameObject found = Find(root.transform, name);
			if (found != null)
				return found;
		}
		return null;
	}

	static GameObject Find(Transform t, string name)
	{
		if (!t.gameObject.activeSelf)
			return null;
		if (t.gameObject.name == name)
			return t.gameObject;
		foreach (Transform child in t)
		{
			GameObject found = Find(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Camera UICam()
	{
		GameObject cam = Find("UICamera");
		return cam != null ? cam.GetComponent<Camera>() : null;
	}

	// World -> UI units (the 720-high UI, origin at the screen centre), through the UI camera.
	public static Vector2 UIPoint(Vector3 world)
	{
		Camera cam = UICam();
		Vector3 c = cam != null ? cam.transform.position : Vector3.zero;
		float size = cam != null ? cam.orthographicSize : 1f;
		return new Vector2((world.x - c.x) / size * 360f, (world.y - c.y) / size * 360f);
	}

	static Vector2 ScreenPoint(Vector2 ui)
	{
		float k = Screen.height / 720f;
		return new Vector2(Screen.width / 2f + ui.x * k, Screen.height / 2f + ui.y * k);
	}

	static void Touch(Vector2 screen)
	{
		UICamera.currentCamera = UICam();
		UICamera.lastTouchPosition = screen;
		Engine.SetTouch(screen);
	}

	static void Send(GameObject go, string message, object value)
	{
		if (go == null || !go.activeSelf)
			return;
		if (value == null)
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	// NGUI's press, release and click, the press in one frame and the rest in the next. A popup
	// list picks its next item, as a player opening it and choosing the next entry would.
	static string Tap(string name)
	{
		GameObject go = Find(name);
		if (go == null)
			return "no active object: " + name;
		Vector2 at = ScreenPoint(UIPoint(go.transform.position));
		Engine.Post(() => { Touch(at); Send(go, "OnPress", true); });
		Engine.Frame(Step);
		Engine.Post(() =>
		{
			Send(go, "OnPress", false);
			Send(go, "OnClick", null);
			Engine.EndTouch();
			UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
			if (list != null && list.items.Count > 0)
				list.value = list.items[(list.items.IndexOf(list.value) + 1) % list.items.Count];
		});
		return string.Empty;
	}

	// Presses on the object, moves the touch to UI point (x, y) over 10 frames with OnDrag in each,
	// and releases in the next frame.
	static string Drag(string name, float x, float y)
	{
		GameObject go = Find(name);
		if (go == null)
			return "no active object: " + name;
		Vector2 from = ScreenPoint(UIPoint(go.transform.position));
		Vector2 to = ScreenPoint(new Vector2(x, y));
		Engine.Post(() => { Touch(from); Send(go, "OnPress", true); });
		Engine.Frame(Step);
		for (int i = 1; i <= 10; i++)
		{
			Vector2 at = new Vector2(from.x + (to.x - from.x) * i / 10f, from.y + (to.y - from.y) * i / 10f);
			Engine.Post(() => { Touch(at); Send(go, "OnDrag", null); });
			Engine.Frame(Step);
		}
		Engine.Post(() => { Send(go, "OnPress", false); Engine.EndTouch(); });
		return string.Empty;
	}

	static string Pos(GameObject go)
	{
		Vector2 p = UIPoint(go.transform.position);
		return string.Format(CultureInfo.InvariantCulture, "{0} ({1:0}, {2:0})", go.name, p.x, p.y);
	}

	// The active objects under a window, labels with their text.
	static void Describe(Transform t, StringBuilder s)
	{
		foreach (Transform child in t)
		{
			if (!child.gameObject.activeSelf)
				continue;
			UILabel label = child.GetComponent<UILabel>();
			s.Append(s[s.Length - 1] == ':' ? " " : ", ").Append(child.gameObject.name);
			UIPopupList list = child.GetComponent<UIPopupList>();
			if (label != null || list != null)
				s.Append("=\"").Append(label != null ? label.text : list.value).Append('"');
			Describe(child, s);
		}
	}

	public static string Show()
	{
		StringBuilder s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "time {0:0.00}  timeScale {1}", Time.time, Time.timeScale);
		Level level = Level.current;
		if (level != null)
		{
			s.AppendFormat("  level {0}{1}  score {2}  best {3}  last {4}", level.name,
				level.isPlaying ? " (playing)" : level.isGameOver ? " (game over)" : string.Empty,
				level.Score(), level.BestScore(), level.leaderboard.LastScore());
			if (level.timeLimit > 0)
				s.AppendFormat(CultureInfo.InvariantCulture, "  time {0:0.0}/{1}", level.timeElapsed, level.timeLimit);
		}
		s.AppendLine();
		foreach (string window in new string[] { "LevelsWindow", "MenuWindow", "HelpWindow", "GameWindow", "PauseWindow", "HovelAdWindow" })
		{
			GameObject go = Find(window);
			if (go == null)
				continue;
			s.Append(window).Append(':');
			UILabel label = go.GetComponent<UILabel>();
			if (label != null)
				s.Append(" \"").Append(label.text).Append('"');
			Describe(go.transform, s);
			s.AppendLine();
		}
		List<string> field = new List<string>();
		foreach (string name in new string[] { "Player", "Star", "Enemy1", "Enemy2", "Enemy3", "Enemy4", "Enemy5" })
		{
			GameObject go = Find(name);
			if (go != null)
				field.Add(Pos(go));
		}
		s.AppendLine(string.Join("  ", field.ToArray()));
		s.Append("banner ").Append(AdMob.isBannerVisible ? "visible" : "hidden");
		if (Theme.current != null)
			s.Append("  theme ").Append(Theme.current.name);
		if (EtceteraAndroid.alertButtons != null)
		{
			s.Append("  alert:");
			for (int i = 0; i < EtceteraAndroid.alertButtons.Length; i++)
				s.AppendFormat(" [{0}] {1}", i + 1, EtceteraAndroid.alertButtons[i]);
		}
		return s.ToString();
	}
}
