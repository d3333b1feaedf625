/*
 * Deals a tower's hammer damage to walking enemies that enter its trigger and reports their deaths
 * to EnemyManager. Particle spawns the impact effect and plays the hammer sound when sound is on.
 */
using UnityEngine;

public class HammerTrigger : MonoBehaviour
{
    private Tower tower;
    private EnemyManager em;

    public GameObject particle;
    public Transform point;

	// Use this for initialization
	void Start () 
    {
        // The Tower is expected on this object's grandparent.
        tower = transform.parent.transform.parent.GetComponent<Tower>();
        em = FindObjectOfType<EnemyManager>();
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            // Fly enemies are ignored, and the damage is the tower's flat Damage with no roll.
            if (other.GetComponent<Enemy>().type == Enemy.EnemyType.Walk)
            {
                other.GetComponent<Enemy>().health -= tower.Damage;
                int i = em.Enemy.IndexOf(other.gameObject);
                if (i >= 0)
                {
                    if (em.Enemy[i].GetComponent<Enemy>().health <= 0)
                    {
                        em.DeadEnemy(i);
                    }
                }
            }
        }
    }

    void Particle()
    {
        Instantiate(particle, point.position, Quaternion.identity);
        
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("hammer", gameObject);
        }
    }
}
