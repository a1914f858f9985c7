// Stand-in for the Chartboost plug-in: interstitials and the more-apps page cached per location,
// caching completes at once, showing uses the cache up; each call prints one "[Chartboost] " line.
using System.Collections.Generic;
using UnityEngine;

public static class Chartboost
{
	static HashSet<string> interstitials = new HashSet<string>();
	static HashSet<string> moreApps = new HashSet<string>();

	static void Log(string line)
	{
		Debug.Log("[Chartboost] " + line);
	}

	public static void init(string androidAppId, string androidSignature, string appleAppId, string appleSignature, bool flag)
	{
		Log("started for app " + androidAppId);
	}

	/// <summary>
	/// Only the location is recorded and nothing is downloaded, whereas Chartboost fetches the ad
	/// over the network before it counts as cached.
	/// </summary>
	public static void cacheInterstitial(string location)
	{
		interstitials.Add(location);
		Log("interstitial cached at " + location);
	}

	public static bool hasCachedInterstitial(string location)
	{
		return interstitials.Contains(location);
	}

	public static void showInterstitial(string location)
	{
		Log(interstitials.Remove(location) ? "interstitial shown at " + location : "no interstitial cached at " + location + ": nothing shown");
	}

	public static void cacheMoreApps(string location)
	{
		moreApps.Add(location);
		Log("more apps cached at " + location);
	}

	public static bool hasCachedMoreApps(string location)
	{
		return moreApps.Contains(location);
	}

	public static void showMoreApps(string location)
	{
		Log(moreApps.Remove(location) ? "more apps shown at " + location : "no more apps cached at " + location + ": nothing shown");
	}

	internal static void Reset()
	{
		interstitials.Clear();
		moreApps.Clear();
	}
}
