/*
 * Toggles a target object with the banner: on show it is set to state, and on hide to the
 * opposite. The target defaults to this object, and the events are followed only while this
 * component is enabled.
 */
using UnityEngine;

public class UIAdMobActive : MonoBehaviour 
{
    public GameObject target;
    public bool state = false;
	
	// Use this for initialization
	void Start () 
    {
	
	}

    void OnEnable()
    {
        AdManager.onShowBanner += ReceivedAd;
        AdManager.onHideBanner += DismissingAd;
    }

    void OnDisable()
    {
        AdManager.onShowBanner -= ReceivedAd;
        AdManager.onHideBanner -= DismissingAd;
    }

    private void DismissingAd()
    {
        if (target == null)
        {
            target = gameObject;
        }

        target.SetActive(!state);
    }

    private void ReceivedAd()
    {
        if (target == null)
        {
            target = gameObject;
        }

        target.SetActive(state);
    }
}
