/*
 * Watches the frame rate while the in-game banner is up; when it drops too low, this hides the
 * banner, and after enough failures it turns the game banner off. While
 * AdManager.isGameBannerShowing is set, Update records one frames-per-second sample each frame.
 * SampleFrameRate runs on a repeating timer that restarts at each level load, or early once more
 * than 500 samples build up; it compares their average with the threshold and then clears the
 * list. The three thresholds start as inspector defaults, are overridden by stored prefs, and are
 * reloaded whenever the prefs loader reports success.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdBannerFrameRateThreshold : MonoBehaviour 
{
    [HideInInspector]
    public int disableBannerCounter = 0;

    public int disableBannerFrameRate = 50;
    public int disableBannerFrameRateSample = 90;
    public int disableBannerFrameRateAttempts = 3;

    private List<float> frames = new List<float>();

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

    public void UpdateFromPlayerPrefs()
    {
        disableBannerFrameRate = ObscuredPlayerPrefs.GetStringAsInt("DISABLE_BANNER_FRAMERATE", disableBannerFrameRate);
        disableBannerFrameRateSample = ObscuredPlayerPrefs.GetStringAsInt("DISABLE_BANNER_FRAMERATE_SAMPLE", disableBannerFrameRateSample);
        disableBannerFrameRateAttempts = ObscuredPlayerPrefs.GetStringAsInt("DISABLE_BANNER_FRAMERATE_ATTEMPTS", disableBannerFrameRateAttempts);
    }

    public void OnLevelLoaded(Level level)
    {
        CancelInvoke("SampleFrameRate");

        // The interval is the sample setting divided by 60, so the default 90 gives a check every
        // 1.5 seconds.
        float time = disableBannerFrameRateSample / 60f;
        InvokeRepeating("SampleFrameRate", time, time);
    }

    private float AverageFrameRate()
    {
        float sum = 0;

        foreach (int f in frames)
        {
            sum += f;
        }

        return sum / frames.Count;
    }

    private bool isValidFrameRate()
    {
        float fr = AverageFrameRate();

        print("AVERAGE FRAME RATE: " + fr);

        if (fr < disableBannerFrameRate)
        {
            return false;
        }

        return true;
    }

    void SampleFrameRate()
    {
        if ( !AdManager.isGameBannerShowing)
        {
            return;
        }

        if (!isValidFrameRate())
        {
            disableBannerCounter++;

            if (disableBannerCounter >= this.disableBannerFrameRateAttempts)
            {
                // With this false, AdManager hides the banner again on each later level load.
                Manager<AdManager>.instance.isGameBannerEnabled = false;
            }

            Manager<AdManager>.instance.HideBanner();
        }

        frames = new List<float>();
    }
    
    void Update()
    {
        if (!AdManager.isGameBannerShowing)
        {
            return;
        }

        float framePerSec = 1 / Time.deltaTime;
        frames.Add(framePerSec);

        if (frames.Count > 500)
        {
            SampleFrameRate();
        }
    }

}
