/*
 * Applies splash damage from a landed projectile: each enemy entering this trigger takes 90–110%
 * of damageRadius, e.g. 40 gives 36 to 44. The Arrow that spawned it runs the death check.
 */
using UnityEngine;

public class SphereDamage : MonoBehaviour
{
    public int damageRadius;
    public Arrow arrow;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Enemy")
        {
            float rocketDamageMin = (damageRadius / 100f) * 90f;
            float rocketDamageMax = (damageRadius / 100f) * 110f;
            float damage = Random.Range(rocketDamageMin, rocketDamageMax);

            other.GetComponent<Enemy>().health -= (int)damage;
            arrow.CheackHealth(other.gameObject);
        }
    }
}
