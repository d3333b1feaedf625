/*
 * Each call switches the game between normal and five-times speed.
 */
using UnityEngine;

public class BoostBtn : MonoBehaviour
{
    public void Boost()
    {
        // Any scale other than 1, including 0 while paused, becomes 1.
        if (Time.timeScale == 1)
            Time.timeScale = 5; else Time.timeScale = 1;
    }
}
