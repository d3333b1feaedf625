using UnityEngine;

public class FrameRate : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        // Caps the game at 30 fps.
        Application.targetFrameRate = 30;
	}
}
