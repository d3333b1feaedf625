// The host's stand-in for the hammer tower's attack clip, which in Unity swings the hammer down onto
// the path and back up: the clip's events strike it down and lift it, its trigger with it, so that
// each strike is a new contact.
using UnityEngine;

namespace Example
{
    class HammerSwing : MonoBehaviour
    {
        void Strike() { Swing(1); }

        void Lift() { Swing(5); }

        void Swing(float height)
        {
            transform.localPosition = new Vector3(0, height, transform.localPosition.z);
        }
    }
}
