// Stand-in for the AdMob plug-in: one banner and one interstitial, always filled. Ads arrive a frame
// later through Engine.Post, as a native plug-in's message would; each call prints one "[AdMob]" line.
using System;
using UnityEngine;

public enum AdMobBanner { BANNER, SMART_BANNER, IAB_BANNER, IAB_LEADERBOARD, IAB_MRECT }

public enum AdMobLocation { BOTTOM, TOP }

public static class AdMob
{
	public static event Action receivedAdEvent;
	public static event Action interstitialReceivedAdEvent;

	static bool hasBanner;
	static bool hasInterstitial;

	// Host surface: whether a banner is on screen, and the type of the last created one.
	public static bool isBannerVisible { get; private set; }
	public static AdMobBanner bannerType { get; private set; }

	static void Log(string line)
	{
		Debug.Log("[AdMob] " + line);
	}

	internal static int bannerHeight
	{
		get
		{
			if (!isBannerVisible) return 0;
			switch (bannerType)
			{
				case AdMobBanner.IAB_BANNER: return 120;
				case AdMobBanner.IAB_LEADERBOARD: return 180;
				case AdMobBanner.IAB_MRECT: return 500;
				default: return 100;
			}
		}
	}

	// Replaces any banner already shown.
	public static void createBanner(string appleId, string androidId, AdMobBanner type, AdMobLocation location)
	{
		hasBanner = true;
		isBannerVisible = true;
		bannerType = type;
		Log(type + " banner shown at " + location + " (" + bannerHeight + " px)");
		Engine.Post(delegate
		{
			if (hasBanner && receivedAdEvent != null) receivedAdEvent();
		});
	}

	public static void hideBanner(bool shouldHide)
	{
		if (!hasBanner)
		{
			Log("no banner to " + (shouldHide ? "hide" : "show"));
			return;
		}
		isBannerVisible = !shouldHide;
		Log(shouldHide ? "banner hidden" : "banner shown");
	}

	public static void requestInterstital(string androidId, string appleId)
	{
		Log("interstitial requested");
		Engine.Post(delegate
		{
			hasInterstitial = true;
			if (interstitialReceivedAdEvent != null) interstitialReceivedAdEvent();
		});
	}

	public static void displayInterstital()
	{
		Log(hasInterstitial ? "interstitial shown" : "no interstitial loaded: nothing shown");
		hasInterstitial = false;
	}

	internal static void Reset()
	{
		hasBanner = false;
		hasInterstitial = false;
		isBannerVisible = false;
		bannerType = AdMobBanner.BANNER;
	}
}

public static class AdMobAndroid
{
	// The shown banner's height in pixels, 0 when none is shown.
	public static int getAdViewHeight()
	{
		return AdMob.bannerHeight;
	}
}
