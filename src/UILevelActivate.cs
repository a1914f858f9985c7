/*
 * Shows the target only while the assigned level is current, checking on enable and at each level
 * change.
 */
using UnityEngine;

public class UILevelActivate : MonoBehaviour {

    public Level level;
    public GameObject target;

    void OnEnable()
    {
        Level.onChanged += OnChanged;
        OnChanged(Level.current);
    }

    void OnDisable()
    {
        Level.onChanged -= OnChanged;
    }

    void OnChanged(Level l)
    {
        if (l == level)
        {
            target.SetActive(true);

        }
        else
        {
            target.SetActive(false);

        }
    }
    
}
