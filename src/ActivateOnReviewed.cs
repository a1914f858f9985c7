/*
 * Shows or hides a target object depending on whether the app has been reviewed. It recomputes on
 * enable and whenever ReviewManager.onReviewed or GSFUObscuredPrefs.onLoadDataSucceeded fires. A
 * stored prefs flag can switch the review check off, and then the target just follows state.
 */
using UnityEngine;

public class ActivateOnReviewed : MonoBehaviour {

    public GameObject target;
    public bool state;

	private bool forceReviewToActivate = true;
    private bool enableReviewToActivate = true;    

    void OnEnable()
    {
        UpdateActivate();
        // Subscribed after the first update, so OnDisable has to remove both handlers to keep
        // these static events from calling into a disabled component.
        ReviewManager.onReviewed += UpdateActivate;
        GSFUObscuredPrefs.onLoadDataSucceeded += UpdateActivate;
    }

    void OnDisable()
    {
        ReviewManager.onReviewed -= UpdateActivate;
        GSFUObscuredPrefs.onLoadDataSucceeded -= UpdateActivate;
    }



    void HasBeenEnabled(string key)
    {

    }

    void UpdateActivate()
    {
        // Once the flag has been false the check stays off; otherwise the stored string is read,
        // with the current value passed as the fallback.
        if(ObscuredPlayerPrefs.HasBeenFalse("ENABLE_REVIEW_TO_ACTIVATE"))
        {
            enableReviewToActivate = false;
        }
        else
        {
        
		    enableReviewToActivate = ObscuredPlayerPrefs.GetStringAsBool("ENABLE_REVIEW_TO_ACTIVATE", enableReviewToActivate);
        }

        // With state true the target shows only after a review; with state false it shows only
        // before one.
        if (enableReviewToActivate) {
	       
	        if (ReviewManager.instance.HasBeenReviewed() && state) 
	        {
	            target.SetActive(true);
	        }
	        else if(!ReviewManager.instance.HasBeenReviewed() && !state)
	        {
	            target.SetActive(true);
	        }
	        else 
	        {
	            target.SetActive(false);
	        }

		} 
		else 
		{
			target.SetActive(state);
		}
    }

}
