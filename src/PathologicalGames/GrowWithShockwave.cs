/*
 * Each frame scales this object to 2.1 times the EventTrigger's current range, squashed to a fifth
 * on y, and fades the tint alpha from 0.7 toward 0 as range.x nears endRange.x; range.x 5 of 10
 * gives alpha 0.35.
 */
using UnityEngine;

namespace PathologicalGames {
[RequireComponent(typeof(EventTrigger))]
public class GrowWithShockwave : MonoBehaviour {

public EventTrigger eventTrigger;

private void Update () {
	Vector3 scale = eventTrigger.range * 2.1f;
	scale.y *= 0.2f;
	transform.localScale = scale;
	
	Color color = GetComponent<Renderer>().material.GetColor("_TintColor");
	color.a = Mathf.Lerp(0.7f, 0, eventTrigger.range.x/eventTrigger.endRange.x);
	GetComponent<Renderer>().material.SetColor("_TintColor",color);
}
}
}
