/*
 * Serves AdMob banners and interstitials for the ad manager. A banner is created on the first
 * ShowBanner call and only toggled after that. An interstitial is requested with platform ids and
 * counts as cached from AdMob's receipt event until it is shown. Priority and the interstitial
 * switch are re-read from stored prefs after remote data loads.
 */
using UnityEngine;

public class AdMobHandler : AdManagerHandler
{
	bool isBannerCreated = false;
	bool hasCachedInterstitial = false;
	
	public string PublisherId = string.Empty;
	public string AppleBannerId = string.Empty;
	public string AppleInterstitialId = string.Empty;
	public string AndroidBannerId = string.Empty;
	public string AndroidInterstitialId = string.Empty;
	
	public AdMobBanner bannerType = AdMobBanner.BANNER;
	public AdMobLocation bannerLocation = AdMobLocation.BOTTOM;

	public override string Name()
	{
		return "AdMob";
	}
	
	void OnEnable()
	{
		AdMob.receivedAdEvent += OnReceivedAdEvent; 
		AdMob.interstitialReceivedAdEvent += OnInterstitialReceivedAdEvent;
		GSFUObscuredPrefs.onLoadDataSucceeded += UpdateFromPlayerPrefs;
	}
	
	void OnDisable()
	{
		AdMob.receivedAdEvent -= OnReceivedAdEvent; 
		AdMob.interstitialReceivedAdEvent -= OnInterstitialReceivedAdEvent;
		GSFUObscuredPrefs.onLoadDataSucceeded -= UpdateFromPlayerPrefs;
	}
	
	public void UpdateFromPlayerPrefs()
	{
		priority = ObscuredPlayerPrefs.GetStringAsInt("ADMOB_PRIORITY", priority);
		isInterstitialEnabled = ObscuredPlayerPrefs.GetStringAsBool("ADMOB_ENABLE_INTERSTITIAL", isInterstitialEnabled);
	}
	
	void OnReceivedAdEvent()
	{
		// A banner that arrives while the manager wants banners hidden is hidden at once.
		if(AdManager.isBannerShowing)
		{
			ShowBanner();
		}
		else
		{
			HideBanner();
		}
	}
	
	void OnInterstitialReceivedAdEvent()
	{
		hasCachedInterstitial = true;
	}
	
	public override void Init()
	{
		
	}
	
	public override void CacheInterstitial()
	{
		AdMob.requestInterstital(AndroidInterstitialId, AppleInterstitialId);
	}
	
	public override bool HasCachedInterstitial()
	{
		return hasCachedInterstitial;
	}
	
	public override void ShowInterstitial()
	{
		AdMob.displayInterstital();
		// The flag is cleared right after display, so the next interstitial needs another
		// CacheInterstitial and receipt event.
		hasCachedInterstitial = false;
	}
	
	public void CreateBanner()
	{
		AdMob.createBanner(AppleBannerId, AndroidBannerId, bannerType, bannerLocation);
	}
	
	public override void ShowBanner()
	{
		// The first call only creates the banner; OnReceivedAdEvent then shows or hides it when
		// the ad arrives.
		if(!isBannerCreated)
		{
			isBannerCreated = true;
			CreateBanner();
		}
		else
		{
			AdMob.hideBanner(false);
		}
	}
	
	public override void HideBanner()
	{
		AdMob.hideBanner(true);
	}
}
