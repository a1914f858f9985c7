/*
 * Always reports an interstitial as ready and does nothing on cache or show. On start it activates
 * HovelAdWindow after one second.
 */
using UnityEngine;

public class HovelAdsHandler : AdManagerHandler 
{
	public GameObject HovelAdWindow;
	
	public override void CacheInterstitial()
    {
	
    }
	
    public override bool HasCachedInterstitial()
    {
        return true;
    }
	
    public override void ShowInterstitial()
    {
      
    }
	
	public void _ShowInterstitialOnStart()
	{
		HovelAdWindow.SetActive(true);
	}
	
	public override void ShowInterstitialOnStart()
	{
		Invoke("_ShowInterstitialOnStart", 1.0f);
	}
}
