/*
 * Writes one AdManager or handler value, chosen by option, into a UI text every frame, for
 * checking ad pacing on screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdManagerDebug : MonoBehaviour 
{
    public Text text;

    public AdManagerHandler handler;
    public AdManagerDebugOption option;

	// Update is called once per frame
	void Update () 
    {
        if (option == AdManagerDebugOption.interstitialCounter)
        {
            text.text = Manager<AdManager>.instance.interstitialCounter.ToString();
        }
        else if (option == AdManagerDebugOption.HasInterstitialCached)
        {
            // Only this option reads the handler field, so it needs assigning only for this
            // option.
            text.text = handler.HasCachedInterstitial().ToString();
        }
        else if (option == AdManagerDebugOption.IsInternetReachability)
        {
            text.text = Manager<AdManager>.instance.IsInternetReachable().ToString();
        }
        else if (option == AdManagerDebugOption.timeSinceLastInterstitial)
        {
            // Casting to int drops the fraction, so the timers show whole seconds rounded toward
            // zero.
            text.text = ((int)Manager<AdManager>.instance.timeSinceLastInterstitial).ToString();
        }
        else if (option == AdManagerDebugOption.timeSinceLastInterstitialAttempt)
        {
            text.text = ((int)Manager<AdManager>.instance.timeSinceLastInterstitialAttempt).ToString();
        }
    }
}
