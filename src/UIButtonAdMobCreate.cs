using UnityEngine;

/// <summary>
/// NGUI sends OnClick to this component when its object is clicked.
/// </summary>
public class UIButtonAdMobCreate : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}

    void OnClick()
    {
    }
}
