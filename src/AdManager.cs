/*
 * Coordinates banner and interstitial ads across a list of per-network handlers, gating every
 * request on enable flags, internet reachability and a persisted ads-removed flag. Settings start
 * from inspector values and are overwritten from stored prefs on enable, at the end of Start, and
 * whenever the prefs loader succeeds. Interstitial pacing runs through ShowInterstitial, which
 * counts calls, then _ShowInterstitial, which weighs that count against two game-time timers
 * advanced in Update, then _ShowInterstitialImmediate, which shows from the handler picked by
 * GetNextInterstitialHandler or caches instead. Static banner flags and the show and hide events
 * let other components follow banner state.
 */
using UnityEngine;
using System.Collections.Generic;

public sealed class AdManager : Manager<AdManager>
{	
    public bool removeAds;
    /// <summary>
    /// The frame-rate watcher turns this off at runtime after repeated low samples; when it is
    /// false, each level load hides the banner.
    /// </summary>
    public bool isGameBannerEnabled = false;
    public bool showBannerOnStart = false;
    public bool cacheInterstitialOnStart = false;
    
    public List<AdManagerHandler> handlers = new List<AdManagerHandler>();
    
    public bool isMenuBannerEnabled = true;

    public bool isInterstitialEnabled = true;
    public float interstitialShowDelay = 0.05f;
    
    /// <summary>
    /// These are call counts and second limits for the pacing in _ShowInterstitial; a max timer of
    /// 0 or less disables the time-based show.
    /// </summary>
    public int interstitialShowFrequency = 5;
    public int interstitialCacheFrequency = 3;
    public int interstitialMinTimerFrequency = 5;
    public int interstitialMaxTimerFrequency = 60;

    [HideInInspector]
    public int interstitialCounter = 0;

    [HideInInspector]
    public float timeSinceLastInterstitial = 0;
    
    [HideInInspector]
    public float timeSinceLastInterstitialAttempt = 0;

    [HideInInspector]
    public static bool isBannerShowing = false;

    [HideInInspector]
    public static bool isGameBannerShowing = false;

    [HideInInspector]
    public static bool isMenuBannerShowing = false;

    public delegate void OnHideBannerHandler();
    public static event OnHideBannerHandler onHideBanner;

    public delegate void OnShowBannerHandler();
    public static event OnShowBannerHandler onShowBanner;

    public delegate void OnShowInterstitialHandler();
    public static event OnShowInterstitialHandler onShowInterstitial;

    void OnEnable()
    {
        UpdateFromPlayerPrefs();
        Level.onLoaded += OnLevelLoaded;
        GSFUObscuredPrefs.onLoadDataSucceeded += UpdateFromPlayerPrefs;
    }

	void OnDisable()
    {
        Level.onLoaded -= OnLevelLoaded;
        GSFUObscuredPrefs.onLoadDataSucceeded -= UpdateFromPlayerPrefs;
	}

    void OnLevelLoaded(Level level)
    {
        OnLevelWasLoaded();
    }

    void Start()
    {
        // Clamps a negative starting value to zero.
        if (timeSinceLastInterstitial <= 0)
        {
            timeSinceLastInterstitial = 0;
        }

        // Handlers are initialised before any show or cache call below reaches them.
        foreach (AdManagerHandler h in handlers)
        {
            h.Init();
        }

        if (removeAds)
        {
            SetAdsRemoved(true);
        }

        if (showBannerOnStart)
        {
            ShowBanner();
        }

        if (cacheInterstitialOnStart)
        {
            CacheInterstitial();
        }

        ShowInterstitialOnStart();

        // This runs after the start-up shows above, so those used the values read in OnEnable.
        UpdateFromPlayerPrefs();
    }

    public void UpdateFromPlayerPrefs()
    {    
        // Each read uses the current value as its default, so a missing key keeps the inspector or
        // earlier value.
        isGameBannerEnabled = ObscuredPlayerPrefs.GetStringAsBool("ENABLE_GAME_BANNER", isGameBannerEnabled);
        isMenuBannerEnabled = ObscuredPlayerPrefs.GetStringAsBool("ENABLE_MENU_BANNER", isMenuBannerEnabled);

        isInterstitialEnabled = ObscuredPlayerPrefs.GetStringAsBool("ENABLE_INTERSTITIAL", isInterstitialEnabled);
        interstitialShowDelay = ObscuredPlayerPrefs.GetStringAsFloat("INTERSTITIAL_SHOW_DELAY", interstitialShowDelay);

        interstitialShowFrequency = ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_SHOW_FREQUENCY", interstitialShowFrequency);
        interstitialCacheFrequency = ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_CACHE_FREQUENCY", interstitialCacheFrequency);
        interstitialMinTimerFrequency = ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_MIN_TIME_FREQUENCY", interstitialMinTimerFrequency);
        interstitialMaxTimerFrequency = ObscuredPlayerPrefs.GetStringAsInt("INTERSTITIAL_MAX_TIME_FREQUENCY", interstitialMaxTimerFrequency);
    }

    public void ShowInterstitialOnStart()
    {
         // Only the first handler flagged for start-up is tried; if it has nothing cached, the
         // whole list is asked to cache instead of falling through to the next flagged handler.
         foreach (AdManagerHandler h in handlers)
        {
            if (h.showInterstitialOnStart)
            {
                ShowInterstitialOnStart(h);
                break;
            }
        }
    }

    public void SetAdsRemoved(bool value)
    {
        if (value)
        {
            HideBanner();
        }

        // Persisted and saved at once, so the removal survives restarts; GetAdsRemoved reads the
        // same key and every show path checks it.
        ObscuredPlayerPrefs.SetBool("AdManager.AdsRemoved", value);
        ObscuredPlayerPrefs.Save();
    }

    public bool GetAdsRemoved()
    {
        return ObscuredPlayerPrefs.GetBool("AdManager.AdsRemoved", false);
    }

    public void CacheInterstitial()
    {
        if (GetAdsRemoved())
        {
            return;
        }

        foreach (AdManagerHandler h in handlers)
        {
            // Only enabled handlers that lack a cached ad are asked to load one, so repeated calls
            // don't request again from handlers already holding an ad.
            if (!h.HasCachedInterstitial() && h.isInterstitialEnabled)
            {
                h.CacheInterstitial();
            }
        }
    }

    public bool HasCachedInterstitial()
    {
        foreach (AdManagerHandler h in handlers)
        {
            if (h.HasCachedInterstitial())
            {
                return true;
            }
        }

        return false;
    }

    public bool IsInternetReachable()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }

    void OnLevelWasLoaded()
    {
        // Marks the game banner as up before the check, then HideBanner clears it again when the
        // game banner is disabled.
        isGameBannerShowing = true;

        if (!isGameBannerEnabled)
        {
            HideBanner();
        }
    }

    public void ShowBanner()
    {
        // Shows if either the menu or the game banner is enabled; with both off, no network, or
        // ads removed, it hides instead so the flags and listeners stay in the hidden state.
        if ((!isMenuBannerEnabled && !isGameBannerEnabled) || !IsInternetReachable() || GetAdsRemoved())
        {
            HideBanner();
            return;
        }

        foreach (AdManagerHandler h in handlers)
        {
            h.ShowBanner();
        }

        OnShowBanner();
    }

    /// <summary>
    /// The static flag is set before onShowBanner is raised, so listeners reading isBannerShowing
    /// see true.
    /// </summary>
    public void OnShowBanner()
    {
        isBannerShowing = true;

        if (onShowBanner != null)
        {
            onShowBanner();
        }

        if (GetAdsRemoved())
        {
            HideBanner();
        }
    }

    public void HideGameBanner()
    {

    }

    public void HideBanner()
    {
        // Flags are cleared and onHideBanner is raised before the handlers hide their banners, so
        // listeners already read false.
        isBannerShowing = false;
        isGameBannerShowing = false;

        OnHideBanner();

        foreach(AdManagerHandler h in handlers)
        {
            h.HideBanner();
        }
    }

    public void OnHideBanner()
    {
        if (onHideBanner != null)
        {
            onHideBanner();
        }
    }

    public void ShowMoreApps()
    {
        // Handlers are tried in list order and the first that reports success stops the loop; a
        // false return moves on to the next.
        foreach(AdManagerHandler h in handlers)
        {
            if (h.isMoreAppsEnabled)
            {
                bool success = h.ShowMoreApps();
                
                if (success)
                {
                    break;
                }
            }
        }  
    }

    public void OnShowInterstitial()
    {
        // Both pacing values restart from zero after every shown interstitial.
        timeSinceLastInterstitial = 0.0f;
        interstitialCounter = 0;

        if (onShowInterstitial != null)
        {
            onShowInterstitial();
        }
    }

    public List<AdManagerHandler> GetCachedHandlers()
    {
        List<AdManagerHandler> hs = new List<AdManagerHandler>();

        foreach (AdManagerHandler h in handlers)
        {
            if (h.HasCachedInterstitial())
            {
                hs.Add(h);
            }
        }

        return hs;
    }

    public AdManagerHandler GetNextInterstitialHandler()
    {
        // Picks among enabled handlers with a cached ad: the highest priority wins, a tie goes to
        // the one shown fewer times, and a further tie keeps the earlier one in the list. For
        // example, A (priority 2, shown 4 times), B (2, shown once) and C (3, shown 9 times) gives
        // C; without C it gives B. Returns null when nothing qualifies.
        AdManagerHandler result = null;

        List<AdManagerHandler> handlers = GetCachedHandlers();

        foreach (AdManagerHandler h in handlers)
        {
            if (h.isInterstitialEnabled)
            {
                if (result == null)
                {
                    result = h;
                }
                else if (h.priority > result.priority)
                {
                    result = h;
                }
                else if (h.priority == result.priority)
                {
                    if (h.showInterstitialCounter < result.showInterstitialCounter)
                    {
                        result = h;
                    }
                }
            }
        }

        return result;
    }
    
    public void ShowAds()
    {
        // Clearing this first stops frame-rate sampling before the banner and interstitial are
        // shown.
        isGameBannerShowing = false;
        
        ShowBanner();

        // The delayed call is found by method name through Invoke, so renaming ShowInterstitial
        // breaks this path.
        if (interstitialShowDelay > 0)
        {
            Invoke("ShowInterstitial", interstitialShowDelay);
        }
        else
        {
            ShowInterstitial();
        }
    }

    public void ShowInterstitial()
    {
        AdManagerHandler handler = GetNextInterstitialHandler();
        ShowInterstitial(handler, false);
    }

    public void ShowInterstitialImmediate(bool immediate)
    {
        // Always takes the immediate path with the next handler, whatever the argument.
        AdManagerHandler handler = GetNextInterstitialHandler();
        ShowInterstitial(handler, true);
    }

    public void ShowInterstitialImmediate(AdManagerHandler handler)
    {
        ShowInterstitial(handler, true);
    }
    
    public void ShowInterstitial(AdManagerHandler handler, bool immediate)
    {
        // Incremented before the gate, so rejected calls still count toward the show and cache
        // frequencies.
        interstitialCounter++;

        if (!isInterstitialEnabled || !IsInternetReachable() || GetAdsRemoved())
        {
            return;
        }

        if (!immediate)
        {
            _ShowInterstitial(handler);
        }
        else
        {
            _ShowInterstitialImmediate(handler);
        }

        timeSinceLastInterstitialAttempt = 0;
    }

    public void _ShowInterstitial(AdManagerHandler handler)
    {
        // Example with defaults (show every 5, cache from 3, min 5 s, max 60 s) and the max timer
        // not yet reached: calls 1 and 2 do nothing, calls 3 and 4 only cache, and call 5 tries to
        // show if at least 5 s have passed since call 4. Once 60 s have passed since the last
        // shown ad, any call at least 5 s after the previous one tries to show whatever the count.
        bool showFreq = interstitialCounter >= interstitialShowFrequency;
        bool cacheFreq = interstitialCounter >= interstitialCacheFrequency;
        
        bool maxTime = timeSinceLastInterstitial >= interstitialMaxTimerFrequency && interstitialMaxTimerFrequency > 0;
        bool minTime = timeSinceLastInterstitialAttempt >= interstitialMinTimerFrequency;

        if (minTime && (showFreq || maxTime))
        {
             _ShowInterstitialImmediate(handler);
        }
        else if (cacheFreq)
        {
            CacheInterstitial();
        }
    }

    public void ShowInterstitialOnStart(AdManagerHandler handler)
    {
        // Unlike the paced path, this does not touch interstitialCounter; only a successful show
        // resets it.
        if (!isInterstitialEnabled || !IsInternetReachable() || GetAdsRemoved())
        {
            return;
        }

        if ((handler != null) && handler.HasCachedInterstitial())
        {
            handler.ShowInterstitialOnStart();
            handler.showInterstitialCounter++;
            OnShowInterstitial();
        }
        else
        {
            CacheInterstitial();
        }
    }

    public void _ShowInterstitialImmediate(AdManagerHandler handler)
    {
        // With no handler or nothing cached, it asks every handler to cache and leaves the counter
        // as it was, so the next paced call is still past the show frequency and tries again once
        // the minimum timer allows.
        if ((handler != null) && handler.HasCachedInterstitial())
        {
            handler.ShowInterstitial();
            // Feeds the fewest-shows tie-break in GetNextInterstitialHandler.
            handler.showInterstitialCounter++;
            OnShowInterstitial();
        }
        else
        {
            CacheInterstitial();
        }
    }

    /// <summary>
    /// Pause and back-key shows bypass pacing and leave the counters untouched. The first flagged
    /// handler with a cached ad shows, on the return to the foreground.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        foreach(AdManagerHandler h in handlers)
        {
            if (!pauseStatus && h.showInterstitialOnApplicationPause && h.HasCachedInterstitial())
            {
                h.ShowInterstitial();
                break;
            }
        }
    }

    void OnEscape()
    {
         foreach(AdManagerHandler h in handlers)
        {
            if (h.showInterstitialOnEscape && h.HasCachedInterstitial())
            {
                h.ShowInterstitial();
                break;
            }
        }
    }

    void Update()
    {
        // Time.deltaTime is scaled game time, so both timers stand still while Time.timeScale is
        // 0.
        timeSinceLastInterstitial += Time.deltaTime;
        timeSinceLastInterstitialAttempt += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnEscape();
        }
    }
}
