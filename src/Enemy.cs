/*
 * Holds one enemy's health, speed, debuffs and death. Awake caches the mesh animator, the starting
 * health and the path speed, and OnEnable restores them, so an object taken again from the spawn
 * pool starts whole. Update turns zero health into death through EnemyManager.DeadEnemy and
 * DestInWave, sinks the body, and ticks any fire or poison debuff started by Debuff. Freezing
 * slows the path follower and the animation for a time, and a counter makes sure only the newest
 * freeze restores speed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
    public enum EnemyType { Walk, Fly}
    public EnemyType type;

    [System.Serializable]
    public class DamageDebuff
    {
        public GameObject FireDebuff;
        public GameObject PoisonDebuff;
        public GameObject SpeedDebuff;

        public int fireDamage = 1;
        public float timeFire = 5;
        public int poisonDamage = 1;
        public float timePoison = 5;
    }

    public bool dead;
    /// <summary>
    /// EnemyManager sets this once the enemy's removal is queued, which stops Update from calling
    /// DeadEnemy again.
    /// </summary>
    public bool willBeKilled;
    /// <summary>
    /// The value held at Awake becomes healthMax.
    /// </summary>
    public float health = 100;
    public float healthMax;
    public int MoneyKill;
    public int Damage;
    public FSG.MeshAnimator.MeshAnimator anim;
    public DamageDebuff debuff;
    public float speed;
    /// <summary>
    /// Holds the path speed read in Awake, which OnEnable puts back.
    /// </summary>
    private float speedDefolt;
    public float getSpeedDefolt()
    {
        return speedDefolt;
    }


    /// <summary>
    /// time is the elapsed debuff time and timeDebuff its length; timeDebuff is 0 when no debuff
    /// runs.
    /// </summary>
    private float time, timeDebuff;
    private int damageDebuff;

    public Wave idWave;
    DeathEnemy death;

    // Use this for initialization
    void Awake()
    {
        death = GetComponent<DeathEnemy>();

        switch (type)
        {
            case EnemyType.Walk:
                anim = GetComponent<FSG.MeshAnimator.MeshAnimator>();
                break;

            case EnemyType.Fly:
                // Fly enemies keep their animator two levels down, on the first child's first
                // child.
                anim = transform.GetChild(0).transform.GetChild(0).GetComponent<FSG.MeshAnimator.MeshAnimator>();
                break;
        }

        healthMax = health;
        speed = GetComponent<SWS.splineMove>().speed;
        speedDefolt = speed;
    }

    void OnEnable()
    {
        dead = false;
        willBeKilled = false;
        delete = false;
        health = healthMax;

        // This is skipped when Awake read no nonzero default speed.
        if (speedDefolt != 0)
        {
            anim.Play(0);
            GetComponent<SWS.splineMove>().ChangeSpeed(getSpeedDefolt());
            debuff.SpeedDebuff.SetActive(false);
        }
    }

    float offset;
    /// <summary>
    /// DestInWave sets this so the wave removal and the death sound happen once per life; OnEnable
    /// clears it.
    /// </summary>
    private bool delete;
    // Update is called once per frame
    void Update()
    {
        // Health at or below 0 also marks death here, so damage from any source ends in the same
        // path: a death no hit has handled yet goes through DeadEnemy before it is marked.
        if (dead || health <= 0)
        {
            if (!delete)
            {
                int i = EnemyManager.enemyManager.Enemy.IndexOf(gameObject);
                // Skipped when the enemy is not listed or its removal is already queued, so the
                // reward and the kill count are applied once.
                if (i != -1 && !willBeKilled)
                {
                    EnemyManager.enemyManager.DeadEnemy(i);
                }
                DestInWave();
            }
            dead = true;

            switch (type)
            {
                case EnemyType.Walk:
                    // Walk bodies sink 0.2 units per second and fly bodies 1 unit per second.
                    offset = Time.deltaTime * 0.2f;
                    transform.position = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);
                    break;

                case EnemyType.Fly:
                    offset = Time.deltaTime * 1;
                    transform.position = new Vector3(transform.position.x, transform.position.y - offset, transform.position.z);
                    break;
            }

        }

        if (timeDebuff != 0)
        {
            time += Time.deltaTime;
            // Damage is taken per frame, not per second: fireDamage 1 at 30 frames per second
            // takes about 150 over a 5-second fire.
            health -= damageDebuff;

                // Expiry or death clears both effect objects, whichever debuff was running.
                if (time >= timeDebuff || dead == true)
                {
                    debuff.FireDebuff.SetActive(false);
                    debuff.PoisonDebuff.SetActive(false);

                    timeDebuff = 0;
                    time = 0;
                }
            }
    }

    /// <summary>
    /// Only one debuff runs at a time, so a later call replaces the damage and length of the
    /// earlier one.
    /// </summary>
    public void Debuff(GameObject obj)
    {
        if (obj == debuff.FireDebuff)
        {
            debuff.FireDebuff.SetActive(true);
            timeDebuff = debuff.timeFire;
            damageDebuff = debuff.fireDamage;
        }

        if (obj == debuff.PoisonDebuff)
        {
            debuff.PoisonDebuff.SetActive(true);
            timeDebuff = debuff.timePoison;
            damageDebuff = debuff.poisonDamage;
        }
    }

    public void DestInWave() // удаляет врага из волны в которую он входит 
    {
        death.Death();

        // Only the active wave that matches idWave loses this object, and delete is set only in
        // that case.
        foreach (Wave wave in WaveManager.Instance.ActivWaves)
        {
            if(wave == idWave)
            {
                wave.enemyWaveInWorld.Remove(gameObject);
                delete = true;
            }
        }
    }

    /// <summary>
    /// Works as a generation counter: each Freezing call takes the next number.
    /// </summary>
    private int freezes;
    // замороздка
    public IEnumerator Freezing(float timeEnd, float currentSpeed, float procent)
    {
        float time = 0;
        int freeze = ++freezes;
        
        // The slowed speed applies at once.
        speedChange(currentSpeed, procent);
        
        while (true)
        {
            yield return new WaitForSeconds(0.02f);

            // A newer freeze takes over this one, and restores the speed when it ends.
            if (freeze != freezes)
            {
                break;
            }

            time += Time.deltaTime;
            
            // time adds one frame's deltaTime on each wake-up.
            if(time >= timeEnd)
            {
                {
                    // Restores the path speed from the speed field, which freezing leaves
                    // unchanged, and sets the animation back to full rate with procent 0.
                    speedChange(speed, 0);
                }

                break;
            }
        }
    }

    public void speedChange(float newSpeed, float procent)
    {
        GetComponent<SWS.splineMove>().ChangeSpeed(newSpeed);
        
        // The animation rate is (100 − procent)%: procent 25 gives 0.75, and 0 gives 1.
        float speed = (0.01f) * (100 - procent);
        anim.speed = speed;
    }
}
