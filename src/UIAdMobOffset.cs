/*
 * Shifts a target's local y by the banner height in UI units while a banner is showing, and back
 * to 0 otherwise. It rechecks on start, on enable, on banner show or hide, and on each received
 * ad.
 */
using UnityEngine;

public class UIAdMobOffset : MonoBehaviour 
{
    public Transform target;
    public UIRoot uiRoot;

	// Use this for initialization
	void Start () 
    {
        if (target == null)
        {
            target = transform;
        }

        OnUpdateOffset();
	}
    
    void OnEnable()
    {
        AdManager.onShowBanner += OnUpdateOffset;
        AdManager.onHideBanner += OnUpdateOffset;

        AdMob.receivedAdEvent += OnReceivedAdEvent;

        OnUpdateOffset();
    }

    void OnDisable()
    {
        AdManager.onShowBanner -= OnUpdateOffset;
        AdManager.onHideBanner -= OnUpdateOffset;

        AdMob.receivedAdEvent -= OnReceivedAdEvent;
    }

    void OnReceivedAdEvent()
    {
        OnUpdateOffset();
    }

    void OnUpdateOffset()
    {
        if (target == null)
        {
            return;
        }

        if (AdManager.isBannerShowing)
        {
            target.SetLocalY(GetBannerOffset());
        }
        else
        {
            target.SetLocalY(0);
        }

    }

    public  float GetBannerOffset()
    {
        float height = AdMobAndroid.getAdViewHeight();

        float sHeight = Screen.height;
        float uiHeight = 720;

        if (uiRoot != null)
        {
            uiHeight = uiRoot.activeHeight;
        }

        // Scales the ad's pixel height into UI units: a 100-pixel ad on a 1280-pixel screen with a
        // 720-unit UI gives 720 / 12.8 = 56.25.
        float sRatio = sHeight / height;

        return uiHeight / sRatio;
    }
}
