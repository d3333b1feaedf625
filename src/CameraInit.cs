/*
 * Caps the screen at 1280 pixels wide in full screen and limits the frame rate to 30.
 */
using UnityEngine;

public class CameraInit : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
        CheckResolution();
	}

    void CheckResolution()
    {
        int Width = 1280;
        int FPS_Limit = 30;

        if(Screen.width > Width || Screen.height > 720)
        {
            // The height keeps the aspect ratio, e.g. 1920×1080 becomes 1280×720.
            Screen.SetResolution(Width, Mathf.RoundToInt((float)Width / Screen.width * Screen.height), true, FPS_Limit);

            Debug.Log(Screen.currentResolution.width + "x" + Screen.currentResolution.height);
        }

        Application.targetFrameRate = FPS_Limit;
    }
}
