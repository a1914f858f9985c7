/*
 * On the press-down of a press message, loads whatever level is current.
 */
using UnityEngine;

public class UIButtonLoadLevel : MonoBehaviour {

	public void OnPress (bool isDown) 
	{
		if(isDown)
		{
			Level.current.Load();
		}
	}
}
