/*
 * Each frame, places this UI element at the screen point five units above the build transform
 * along its up axis.
 */
using UnityEngine;

public class ArrowTutorial : MonoBehaviour
{
    public  Transform build;
    Camera MainCamera;
    // Use this for initialization
    void Start()
    {
        MainCamera = FindObjectOfType<Camera>();
    }
    void Update()
    {
        transform.position = MainCamera.WorldToScreenPoint(build.position + build.up * 5);
    }
}
