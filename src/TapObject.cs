using UnityEngine;

public class TapObject : MonoBehaviour {

    Animator anim;
    public string nameAnim = "Click";

    void Start () {
        anim = GetComponent<Animator>();
    }

    void OnMouseDown()
    {
        // Always plays "Click"; the nameAnim field is not used here.
        anim.Play("Click");
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("clickObject", gameObject);
        }
    }
}
