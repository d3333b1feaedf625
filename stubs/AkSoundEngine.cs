// Stand-in for the Wwise sound engine (AkSoundEngine): each call is printed as a "sound:" line; a
// switch or value set again unchanged prints nothing.
using System.Collections.Generic;
using UnityEngine;

public static class AkSoundEngine
{
    static readonly Dictionary<string, string> values = new Dictionary<string, string>();

    public static void PostEvent(string eventName, GameObject gameObject) { Engine.Print("sound: " + eventName); }

    public static void SetSwitch(string switchGroup, string switchState, GameObject gameObject) { Set("switch " + switchGroup, switchState); }

    public static void SetRTPCValue(string name, float value) { Set("value " + name, value.ToString()); }

    static void Set(string key, string value)
    {
        if (values.TryGetValue(key, out string old) && old == value) return;
        values[key] = value;
        Engine.Print("sound: " + key + " = " + value);
    }
}
