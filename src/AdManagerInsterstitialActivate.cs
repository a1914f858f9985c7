/*
 * Swaps two objects whenever AdManager reports a shown interstitial: the enabled one turns on and
 * the disabled one turns off, and the event is followed only while this component is enabled.
 */
using UnityEngine;

public class AdManagerInsterstitialActivate : MonoBehaviour {

    public GameObject insterstitialEnabled;
    public GameObject insterstitialDisabled;

    void OnEnable()
    {
        AdManager.onShowInterstitial += OnShowInterstitial;
    }

    void OnDisable()
    {
        AdManager.onShowInterstitial -= OnShowInterstitial;
    }

    private void Hide()
    {
        insterstitialEnabled.SetActive(false);
        insterstitialDisabled.SetActive(true);
    }

    private void OnShowInterstitial()
    {
        insterstitialEnabled.SetActive(true);
        insterstitialDisabled.SetActive(false);
    }
}
