/*
 * In death-star mode, each pickup restarts a 3-second fade, and if the fade runs out the player
 * dies; cancelling first means a new pickup restarts the countdown rather than adding a second
 * one.
 */
using UnityEngine;

public class Star : Singleton<Star> 
{
    public bool deathStar = false;
    public TweenAlpha tweenAlpha;

	// Use this for initialization
	void Start () 
    {
        
	}

    void OnEnable()
    {
    }

    public void FadeOut()
    {
        CancelInvoke("Die");

        tweenAlpha.ResetToBeginning();

        tweenAlpha.duration = 3.0f;
        tweenAlpha.PlayForward();

        Invoke("Die", 3.0f);
    }

    public void Die()
    {
        Player.instance.Die();
    }

    public void Reset()
    {
        if (deathStar)
        {
            FadeOut();
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
