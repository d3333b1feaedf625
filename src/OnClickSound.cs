/*
 * Plays "Click_btn", or "clickUnlock" when clickUnlock is set, and only while sound is on.
 */
using UnityEngine;

public class OnClickSound : MonoBehaviour {
    public bool clickUnlock;
    public void OnClick()
    {
        if (Sound.soundChange)
        {
            if (!clickUnlock)
            {
                AkSoundEngine.PostEvent("Click_btn", this.gameObject);
            }
            else
            {
                AkSoundEngine.PostEvent("clickUnlock", this.gameObject);
            }
        }
    }
}
