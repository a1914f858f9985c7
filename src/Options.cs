using UnityEngine;
using System.Collections.Generic; //Dictionary


/// <summary>
/// Stores on/off settings in ObscuredPlayerPrefs under keys built from a base name and the option
/// name, such as GameManager.Options.Music. Get falls back to defaultValues when nothing is stored,
/// so AdsRemoved starts off and every other option starts on.
/// </summary>
public static class Options {

    public enum Option
    {
        None,
        SFX,
        Music,
        Vibration,
        Notifications,
        AdsRemoved,
        AskForReview
    }

    static string BaseKey = "GameManager.Options";

    public static Dictionary<Option, bool> defaultValues =
    new Dictionary<Option, bool>()
    {
        { Option.None, true},
        { Option.SFX, true },
        { Option.Music, true },
        { Option.Vibration, true },
        { Option.Notifications, true},
        { Option.AdsRemoved, false},
        { Option.AskForReview, true}
    };

    public static string GetKey(Option option)
    {
        // Uses the enum member's name, so renaming a member loses its stored value.
        return BaseKey + "." + option.ToString();
    }

    public static void Set(Option option, bool val)
    {
        ObscuredPlayerPrefs.SetBool(GetKey(option), val);
    }

    public static bool Get(Option option)
    {
        return ObscuredPlayerPrefs.GetBool(GetKey(option), defaultValues[option]);
    }

    /// <summary>
    /// Flips whatever Get reports, including the default when nothing is stored yet.
    /// </summary>
    public static void Toggle(Option option)
    {
        if(Get(option))
        {
            Set(option, false);
        }
        else
        {
            Set(option, true);
        }
    }
}
