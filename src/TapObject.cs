/*
 * Plays a click animation and, if sound is on, a click sound when the object is tapped.
 */
using UnityEngine;

public class TapObject : MonoBehaviour {

    Animator anim;
    public string nameAnim = "Click";

    void Start () {
        anim = GetComponent<Animator>();
    }

    void OnMouseDown()
    {
        anim.Play(nameAnim);
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("clickObject", gameObject);
        }
    }
}
