using System.Collections;
using UnityEngine;

public static class CoroutineUtilities
{
    /// <summary>
    /// Waits the given seconds of real time, so it also ends while the game is paused.
    /// </summary>
    public static IEnumerator WaitForRealTime(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        while (Time.realtimeSinceStartup < end)
        {
            yield return null;
        }
    }
}
