/*
 * Moves this object back and forth: after a 3-second wait it translates along its local forward or
 * back axis at 20 units per second for 0.6 seconds, then flips direction and starts again.
 */
using UnityEngine;
using System.Collections;

public class MoveTargetDemo : MonoBehaviour {

Transform xform; 
bool moveForward = true;
float speed = 20;
float duration = 0.6f;
float delay = 3;

private void Start () {
	xform = transform;
	StartCoroutine(MoveTarget());
}

IEnumerator MoveTarget() {
	yield return new WaitForSeconds(delay);
	float savedTime = Time.time;
	while(Time.time - savedTime < duration) {
		if (moveForward) {
			xform.Translate(Vector3.forward * (Time.deltaTime * speed));
		} else {
			xform.Translate(Vector3.back * (Time.deltaTime * speed));
		}
		yield return null;
	}
	moveForward = moveForward ? false : true;
	// Starts a fresh coroutine instead of looping, so every leg waits the 3-second delay again
	// first.
	StartCoroutine(MoveTarget());
}

}
