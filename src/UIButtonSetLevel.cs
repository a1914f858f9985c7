/*
 * On press-down, makes the assigned level current, which raises the level change events.
 */
using UnityEngine;

public class UIButtonSetLevel : MonoBehaviour {

    public Level level;

    public void OnPress (bool isDown) 
    {
        if (isDown)
        {
            Level.current = level;
        }
    }
}
