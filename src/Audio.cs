/*
 * Sets the sound engine's sfxState parameter to 0 while paused and to 1 otherwise.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
    void Update()
    {
        if (Time.timeScale == 0)
        {
            AkSoundEngine.SetRTPCValue("sfxState", 0.0f);
        }
        else
        {
            AkSoundEngine.SetRTPCValue("sfxState", 1.0f);
        }
    }
}
