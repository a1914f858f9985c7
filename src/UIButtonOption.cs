using UnityEngine;


/// <summary>
/// A toggle for one option: each press-down flips the stored value, and the display shows
/// targetTrue when the option is on and targetFalse when it is off.
/// </summary>
public class UIButtonOption : MonoBehaviour {

    public Options.Option option;

    void OnEnable()
    {
        // Syncs the display with the stored value each time the object becomes enabled.
        UpdateLabel();
    }

    void OnPress(bool press)
    {
        if(press)
        {
            Options.Toggle(option);
            UpdateLabel();
        }
    }

    void UpdateLabel()
    {
        bool isOn = Options.Get(option);

        if(isOn)
        {
            targetTrue.SetActive(true);
            targetFalse.SetActive(false);
        }
        else
        {
            targetTrue.SetActive(false);
            targetFalse.SetActive(true);
        }
    }

    public GameObject targetTrue;
    public GameObject targetFalse;
}
