using UnityEngine;

/// <summary>
/// Has no behaviour yet; Escape input is not read.
/// </summary>
public class PauseOnEscape : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
