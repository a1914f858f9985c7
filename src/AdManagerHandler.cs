/*
 * Base for the per-network ad handlers that AdManager drives; each virtual member is a no-op or
 * returns false until a concrete handler overrides it.
 */
using UnityEngine;

public abstract class AdManagerHandler : MonoBehaviour
{
    public bool showInterstitialOnStart;
    public bool showInterstitialOnEscape;
    public bool showInterstitialOnApplicationPause;

    [HideInInspector]
    public int showInterstitialCounter;

    public int priority = 1;

    public bool isMoreAppsEnabled = true;
    public bool isInterstitialEnabled = true;

    public virtual string Name()
    {
        return "None";
    }

    public virtual void Init()
    {
        print("Init Ad Handler: " + Name());
    }

	public virtual void CacheInterstitial()
    {

    }
    
    public virtual void CacheMoreApps()
    {

    }

    public virtual void HasCachedMoreApps()
    {

    }

    public virtual bool ShowMoreApps()
    {
        return false;
    }
    
    /// <summary>
    /// With this default of false, AdManager never shows an interstitial through a handler that
    /// does not override it.
    /// </summary>
    public virtual bool HasCachedInterstitial()
    {
        return false;
    }
    
    public virtual void ShowInterstitial()
    {

    }

    public virtual void ShowInterstitialOnStart()
    {
        ShowInterstitial();
    }
    
    public virtual void ShowBanner()
    {

    }

    public virtual void HideBanner()
    {

    }


}
