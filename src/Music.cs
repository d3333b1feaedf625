/*
 * Shows the off marker at start when sound is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour
{
    public GameObject off;
    public void Start()
    {
        if (Sound.soundChange == false)
            off.SetActive(true);
    }
}
