/*
 * Moves a pooled projectile from a tower to an enemy and applies its hit. With no onGroundParticle
 * it homes on the live target and deals direct damage on arrival, plus the tower's freeze and an
 * optional fire debuff. With one set, it flies to the spot the target held when the arrow started,
 * spawns that effect there for splash damage, and also deals direct damage. Damage is rolled
 * between 90% and 110% of the base value, and deaths are reported to EnemyManager through
 * CheackHealth. After the hit the arrow goes back to the "Arrow" spawn pool.
 */
using UnityEngine;
using PathologicalGames;

public class Arrow : MonoBehaviour 
{
    /// <summary>
    /// This is the factor per second for the Slerp steps in Update. Each frame closes speed ×
    /// deltaTime of the remaining gap, so the arrow slows as it nears its goal.
    /// </summary>
    public float speed = 0.3f;
    public int damage;
    /// <summary>
    /// This is the base damage handed to the spawned SphereDamage for its splash.
    /// </summary>
    public int damageRadius;
    public Transform Target;
    /// <summary>
    /// Chooses where the Enemy component sits: on Target for Walk, on Target's parent for Fly.
    /// </summary>
    public Enemy.EnemyType typeEnemy;
    public TowerUpgrade.TowerType typeTower;
    public bool fire;
    public bool acid;
    /// <summary>
    /// This is the ground impact spot. Vector3.zero means it has not been captured yet, and it goes
    /// back to zero on impact so a reused arrow captures a new one.
    /// </summary>
    private Vector3 point = Vector3.zero;
    public GameObject onGroundParticle;
    private EnemyManager em;
    public Tower tower;

    /// <summary>
    /// This is the pool the arrow despawns into, looked up by name in Start.
    /// </summary>
    private SpawnPool shapesPool;

    // Use this for initialization
    void Start () 
    {
        em = EnemyManager.enemyManager;
        shapesPool = PoolManager.Pools["Arrow"];
    }

    // Update is called once per frame
    void Update() 
    {
        // The aim point is taken once, from the target's position on the first frame that finds
        // point at zero.
        if (point == Vector3.zero)
        {
            point = Target.position;
        }

        if (Target != null)
        {
            if(onGroundParticle == null)
            {
                // The arrow aims 1.4 units up the target's own up axis and counts as a hit within
                // 1.2 units of that spot.
                if (Vector3.Distance(transform.position, Target.position + Target.transform.up * 1.4f) > 1.2f)
                {
                    transform.position = Vector3.Slerp(transform.position, Target.position + Target.transform.up * 1.4f, speed * Time.deltaTime);
                }
                else
                {
                    // The roll is uniform in [90%, 110%] of damage, e.g. damage 50 gives 45 to 55.
                    // It is truncated to int when applied, so 54.9 deals 54.
                    float damageArrowMin = (damage / 100f) * 90f;
                    float damageArrowMax = (damage / 100f) * 110f;
                    float damage_ = Random.Range(damageArrowMin, damageArrowMax);

                    // замороздка
                    if (tower.freezing.on)
                    {
                        // Slowed speed keeps (100 − speedInPrecent)% of the enemy's speed, e.g. 4
                        // at 25% becomes 3.
                        // A fly target's Enemy sits on its parent; the freeze runs on the enemy, as
                        // this arrow goes back to the pool below.
                        float speed = (Target.GetComponentInParent<Enemy>().speed / 100f) * (100 - tower.freezing.speedInPrecent);

                        Target.GetComponentInParent<Enemy>().StartCoroutine(Target.GetComponentInParent<Enemy>().Freezing(tower.freezing.time, speed, tower.freezing.speedInPrecent));
                    }

                    switch (typeEnemy)
                    {
                        case Enemy.EnemyType.Walk:
                            Target.GetComponent<Enemy>().health -= (int)damage_;
                            CheackHealth(Target.gameObject);
                            break;

                        case Enemy.EnemyType.Fly:
                            Target.parent.GetComponent<Enemy>().health -= (int)damage_;
                            CheackHealth(Target.parent.gameObject);
                            break;
                    }

                    if(fire)
                    {
                        // The fire debuff goes through the Enemy found on the target or its
                        // parents, which covers both walk and fly targets.
                        if(Target.gameObject.activeSelf || Target != null && Target.GetComponentInParent<Enemy>().debuff.PoisonDebuff != null)
                            Target.GetComponentInParent<Enemy>().Debuff(Target.GetComponentInParent<Enemy>().debuff.FireDebuff);
                    }

                    // Clearing Target before the despawn leaves a pooled copy idle until a tower
                    // sets a new one.
                    Target = null;
                    shapesPool.Despawn(gameObject.transform);
                }
            }
            else
            {
                // In ground mode the arrow faces and eases toward the captured point, not the
                // moving target, and it lands within 0.7 units.
                if (Vector3.Distance(transform.position, point) > 0.7f)
                {
                    transform.LookAt(point);
                    transform.position = Vector3.Slerp(transform.position, point, speed * Time.deltaTime);
                }
                else
                {
                    // The values are written on onGroundParticle before Instantiate, so the
                    // spawned copy carries the splash damage and this arrow for its death checks.
                    if (onGroundParticle.GetComponent<SphereDamage>())
                    {
                        onGroundParticle.GetComponent<SphereDamage>().damageRadius = damageRadius;
                        onGroundParticle.GetComponent<SphereDamage>().arrow = this;
                    }

                    // The effect spawns 0.3 above the captured point.
                    Instantiate(onGroundParticle, new Vector3(point.x, point.y + 0.3f, point.z), onGroundParticle.transform.rotation);

                    // звук
                    SoundTower();

                    float damageArrowMin = (damage / 100f) * 90f;
                    float damageArrowMax = (damage / 100f) * 110f;
                    float damage_ = Random.Range(damageArrowMin, damageArrowMax);

                    // The projectile still deals its own direct damage to the target, on top of
                    // the splash.
                    switch (typeEnemy)
                    {
                        case Enemy.EnemyType.Walk:
                            Target.GetComponent<Enemy>().health -= (int)damage_;
                            CheackHealth(Target.gameObject);
                            break;

                        case Enemy.EnemyType.Fly:
                            Target.parent.GetComponent<Enemy>().health -= (int)damage_;
                            CheackHealth(Target.parent.gameObject);
                            break;
                    }

                    point = Vector3.zero;
                    shapesPool.Despawn(gameObject.transform);
                }
            }
        }
    }

    /// <summary>
    /// Posts an impact sound only for cannon and rocket towers, and only while Sound.soundChange is
    /// on.
    /// </summary>
    public void SoundTower()
    {
        if (Sound.soundChange)
        {
            switch (typeTower)
            {
                case TowerUpgrade.TowerType.cannon:
                    AkSoundEngine.PostEvent("core", gameObject);
                    break;

                case TowerUpgrade.TowerType.rocket:
                    AkSoundEngine.PostEvent("rocket", gameObject);
                    break;
            }
        }
    }

    /// <summary>
    /// Other damage sources reuse this death check. An enemy missing from EnemyManager's list is
    /// skipped, and DeadEnemy runs only once health is 0 or less.
    /// </summary>
    public void CheackHealth(GameObject enemy)
    {
        int i = em.Enemy.IndexOf(enemy);

        if (i >= 0)
        {
            if (em.Enemy[i].GetComponent<Enemy>().health <= 0)
            {
                em.DeadEnemy(i);
            }
        }
    }
}
