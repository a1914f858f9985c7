// Test harness: every test starts from an empty engine, empty prefs and fresh stand-ins, builds the
// example's scene through the host and plays it with the host's commands. One local web stand-in
// (remote settings and analytics collector, reached as the proxy) serves the whole run.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected static readonly string rowsPath = Path.Combine(Path.GetTempPath(), "game-tests-rows-" + Environment.ProcessId + ".json");
	protected static readonly string serverUrl;
	readonly TextWriter original = Console.Out;
	protected readonly StringWriter console = new StringWriter();

	static GameTest()
	{
		WebApplication server = WebServices.Start(0, rowsPath);
		serverUrl = Enumerable.First(server.Urls);
		HttpClient.DefaultProxy = new WebProxy(serverUrl) { BypassProxyOnLocal = true };
	}

	protected GameTest()
	{
		Console.SetOut(console);
		File.Copy(Path.Combine(AppContext.BaseDirectory, "rows.json"), rowsPath, true);
		Engine.Reset();
		PluginStandIns.Reset();
		AdManager.isBannerShowing = AdManager.isGameBannerShowing = AdManager.isMenuBannerShowing = false;
		InputManager.isDown = false;
		SceneBuilder.webAppUrl = serverUrl + "/exec";
	}

	/// <summary>The engine prints what game code throws; no test may leave such an error behind.</summary>
	public void Dispose()
	{
		Console.SetOut(original);
		Assert.DoesNotContain("Exception:", console.ToString());
	}

	/// <summary>Builds and loads the scene, as the player's start does.</summary>
	protected void Start()
	{
		Host.Start();
	}

	/// <summary>Runs the commands in order; returns the output of the last.</summary>
	protected string Run(params string[] commands)
	{
		string output = string.Empty;
		foreach (string command in commands)
		{
			output = Host.Run(command);
		}
		return output;
	}

	protected static GameObject Find(string name)
	{
		GameObject found = Host.Find(name);
		Assert.True(found != null, "no active object " + name);
		return found;
	}

	protected static T Get<T>(string name) where T : Component
	{
		return Find(name).GetComponent<T>();
	}

	protected static string Text(string name)
	{
		return Get<UILabel>(name).text;
	}

	/// <summary>Starts a round of the mode from the levels window: select, Play, first press.</summary>
	protected void Play(string mode)
	{
		Run("tap " + mode, "tap Play", "wait 0.5", "tap Player");
	}
}
