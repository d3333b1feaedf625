using UnityEngine;

namespace PathologicalGames {
[RequireComponent(typeof(Targetable))]
public class DemoPlayer : MonoBehaviour {

// Particle Explosion to use when target is destroyed.
public ParticleSystem explosion;

protected bool isDead = false;
public int life = 100;

protected void Awake() {
	Targetable targetable = GetComponent<Targetable>();
	targetable.AddOnHitDelegate(OnHit);
}

// This function is called when OnHit is triggered by the trackers of other targets.
protected void OnHit(EventInfoList infoList, Target target) {
	// Hits after death are ignored.
	if(isDead) return;
	
	// Life adds to life and Damage subtracts from it. Other names are ignored, and values are
	// truncated to int.
	foreach(EventInfo info in infoList) {
		switch(info.name) {
			case "Life":
				life += (int)info.value;
				break;
			case "Damage":
				life -= (int)info.value;
				break;
		}
	}

	// isDead is set before the object is disabled, so death runs once.
	if(life <= 0) {
		isDead = true;
		// Explode
		GameObject.Instantiate(explosion.gameObject, transform.position, transform.rotation);
		gameObject.SetActive(false);
	}
}

protected void OnGUI() {
	GUI.Label(new Rect(10, 10, 100, 20), "LIFE: " + life);
}

}
}
