/*
 * Declares a component whose Start and Update hooks are empty.
 */
using UnityEngine;

public class ClickToHide : MonoBehaviour
{
    void Start()
    {

    }
    void Update()
    {
    }
}
