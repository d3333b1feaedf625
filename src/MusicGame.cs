/*
 * Switches music on or off through Sound and, on start, shows the off marker if music is off.
 */
using UnityEngine;

public class MusicGame : MonoBehaviour
{
    public GameObject musicOff;
    public string name = "menuMusic";

    public void MusicOn()
    {
        Sound.MusicChange(true);
        // Starts the track held in name, which defaults to menuMusic.
        Sound.Music(name);
    }

    public void MusicOff()
    {
        Sound.MusicChange(false);
    }

    void Start()
    {
        if (Sound.musicChange == false)
        {
            musicOff.SetActive(true);
        }
    }
}
