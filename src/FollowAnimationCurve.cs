/*
 * Slides an object along offset at a speed shaped by an animation curve, from Start until the
 * curve's last key time. It uses unscaled time, so it keeps moving while the game is paused.
 */
using UnityEngine;
using System.Collections;

public class FollowAnimationCurve : MonoBehaviour {
	public Vector3 offset;
	public AnimationCurve curve = AnimationCurve.Linear(0, 0f, 1, 1f);
	private  Vector3 original;

	// Use this for initialization
	void Start () 
	{
		original = transform.position;
		StartCoroutine (moveOUT ());
	}


	IEnumerator  moveOUT()
	{	
		float curveTime = 0f;
		float curveAmount = curve.Evaluate (curveTime);
		float maxTime = curve.keys [curve.length - 1].time;

		while (curveTime < maxTime)
		{
			curveTime += Time.unscaledDeltaTime;
			curveAmount = curve.Evaluate (curveTime);

            Debug.Log(curveAmount);

            // Each frame moves offset × curve value × frame time in local space. With the default
            // linear curve over 1 second, the total comes to about half of offset.
            float currentSpeed = curveAmount * Time.unscaledDeltaTime;
            
            transform.Translate(offset * currentSpeed);
            
            yield return null;
		}
	}
}
