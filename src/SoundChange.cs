/*
 * Button handlers that pass true or false to Sound.SoundChange.
 */
using UnityEngine;

public class SoundChange : MonoBehaviour
{
    public void soundOn()
    {
        Sound.SoundChange(true);
    }

    public void soundOff()
    {
        Sound.SoundChange(false);
    }
}
