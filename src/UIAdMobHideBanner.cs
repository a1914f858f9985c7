/*
 * A click on this object hides every banner through AdManager.
 */
using UnityEngine;

public class UIAdMobHideBanner : MonoBehaviour 
{	
	void Start () 
    {
	
	}

    void OnClick()
    {
        Manager<AdManager>.instance.HideBanner();
    }
}
