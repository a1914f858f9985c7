/*
 * Adapts the Chartboost SDK to the AdManagerHandler interface, forwarding caching and display
 * calls for more-apps pages and interstitials, all under the "None" location. While enabled, it
 * reloads its priority and enable flags from obscured prefs each time prefs data finishes loading.
 */
using UnityEngine;

public class ChartboostHandler : AdManagerHandler
{
    public string AppleAppId = string.Empty;
    public string AppleSignature = string.Empty;    
    public string AndroidAppId = string.Empty;
    public string AndroidSignature = string.Empty;

    public override string Name()
    {
        return "Chartboost";
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled handler stops receiving prefs
        // reloads.
        GSFUObscuredPrefs.onLoadDataSucceeded += UpdateFromPlayerPrefs;
    }

    void OnDisable()
    {
        GSFUObscuredPrefs.onLoadDataSucceeded -= UpdateFromPlayerPrefs;
    }

    public void UpdateFromPlayerPrefs()
    {
        priority = ObscuredPlayerPrefs.GetStringAsInt("CHARTBOOST_PRIORITY", priority);
        isMoreAppsEnabled = ObscuredPlayerPrefs.GetStringAsBool("CHARTBOOST_ENABLE_MORE_APPS", isMoreAppsEnabled);
        isInterstitialEnabled = ObscuredPlayerPrefs.GetStringAsBool("CHARTBOOST_ENABLE_INTERSTITIAL", isInterstitialEnabled);        
    } 

    #region Chartboost Methods
    public override void Init()
    {             
        Chartboost.init(
            AndroidAppId, AndroidSignature,
            AppleAppId, AppleSignature, true);

        // Only more-apps content is cached here; interstitials need a separate CacheInterstitial
        // call.
        CacheMoreApps();
    }
    public override void CacheMoreApps()
    {
        Chartboost.cacheMoreApps("None");
    }
    public override void HasCachedMoreApps()
    {
        Chartboost.hasCachedMoreApps("None");
    }
    public override bool ShowMoreApps()
    {
        Chartboost.showMoreApps("None");
        // Returns true unconditionally, without checking whether more-apps content was cached or
        // shown.
        return true;
    }
    public override void CacheInterstitial()
    {
        Chartboost.cacheInterstitial("None");
    }
    public override bool HasCachedInterstitial()
    {
        return Chartboost.hasCachedInterstitial("None");
    }
    public override void ShowInterstitial()
    {
        Chartboost.showInterstitial("None");
    }
    #endregion
}
