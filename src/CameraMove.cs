/*
 * Turns the touch camera controller off while time is paused and back on otherwise, checked every
 * frame.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    private BitBenderGames.TouchInputController controller;
    void Start()
    {
        controller = GetComponent<BitBenderGames.TouchInputController>();
    }
    void Update()
    {
        if (Time.timeScale == 0)
        {
            controller.enabled = false;
        }
        else
        {
            controller.enabled = true;
        }
    }
}
