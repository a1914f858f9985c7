/*
 * Declares five enum options whose underlying integer values run from zero to four, in declaration
 * order.
 */
using UnityEngine;

public enum AdManagerDebugOption
{
	interstitialCounter,
	timeSinceLastInterstitial,
	timeSinceLastInterstitialAttempt,
	HasInterstitialCached,
	IsInternetReachability
}
