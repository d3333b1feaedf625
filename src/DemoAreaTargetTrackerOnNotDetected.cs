/*
 * Logs a message each time the TargetTracker on the same object raises its not-detected event,
 * registering the handler while enabled and removing it when disabled.
 */
using PathologicalGames;
using UnityEngine;

public class DemoAreaTargetTrackerOnNotDetected : MonoBehaviour {

protected TargetTracker tracker;

protected void Awake() {
	tracker = GetComponent<TargetTracker>();
}

protected void OnEnable() {
	// Awake leaves tracker null when no TargetTracker is attached, and then registration is
	// skipped.
	if(tracker != null) {
		tracker.AddOnNotDetectedDelegate(OnNotDetected);
	}
}

protected void OnDisable() {
	if(tracker != null) {
		tracker.RemoveOnNotDetectedDelegate(OnNotDetected);
	}
}

protected void OnNotDetected(TargetTracker source, Target target) {
	Debug.Log(string.Format("OnNotDetected triggered for tracker '{0}' by target '{1}'.", source, target));
}

}
