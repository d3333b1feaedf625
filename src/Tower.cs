/*
 * Drives one defense tower each frame: it picks the nearest enemy in range from the shared enemy
 * list, aims at it, and takes health either continuously while a beam or particle effect is active
 * or in discrete hits every rateFire seconds. The target is kept as an index into EnemyManager's
 * list, so Update checks it against the list size every frame and drops it to -1 when it goes
 * stale or leaves range. Fire runs before the per-type aiming switch, and setAnim turns effects
 * and sound off while the tower idles. Sound events are picked by the TowerUpgrade on the same
 * object, and slowing runs as a coroutine on the enemy.
 */
using UnityEngine;


public class Tower : MonoBehaviour
{
    [System.Serializable]
    public enum TowerType
    {
        Shoot,
        ShootLazer,
        RarticleSystem,
        LineRender,
        MachineGun,
        Hammer
    }
    [System.Serializable]
    public enum TowerTypeAttack
    {
        Both,
        Walk,
        Fly
    }
    [System.Serializable]
    public class FreezEnemy
    {
        public bool on;
        public float time;
        public float speedInPrecent = 10;
    }
    [System.Serializable]
    public class Defolt
    {
        public float damageDefolt;
        public float distDefolt;
        public float rateFireDefolt;
        public bool saveDefolt;
    }

    /// <summary>
    /// Base damage; Fire rolls each hit between 90% and 110% of it.
    /// </summary>
    public int Damage = 30;

    public GameObject arrow;
    /// <summary>
    /// Seconds between discrete hits and the divisor for continuous damage; it also sets the attack
    /// animation speed. A value of 0 is replaced by fireRateLast at the top of Update.
    /// </summary>
    public float rateFire = 1;

    public float maxDist;

    /// <summary>
    /// Fallback rate copied back into rateFire when that reaches 0; it is seeded from rateFire in
    /// Awake and set through WriteFireRate.
    /// </summary>
    private float fireRateLast;
    /// <summary>
    /// Seconds gathered toward the next discrete hit; continuous types reset it to 0 on every frame
    /// that deals damage.
    /// </summary>
    private float timeRate;


    public TowerType towerType;
    public TowerTypeAttack towerTypeAttack;

    /// <summary>
    /// Slot of the current target in EnemyManager's Enemy list, or -1 for none; it stays meaningful
    /// only while that list keeps its order.
    /// </summary>
    public int indexEnemy = -1;

    public Transform[] StartFire;

    public GameObject Rotate;
    public GameObject RarticleSystem;
    public GameObject LineRender;
    public GameObject Hammer;
    public GameObject Lazer;

    private EnemyManager em;
    private TowerManager tm;

    /// <summary>
    /// Distance to the current target, refreshed on each frame the index is valid.
    /// </summary>
    public float dist;

    public Animator anim;
    public GameObject update_btn;
    private Vector3 pos;
    public GameObject BoostBuff;
    public FreezEnemy freezing;
    /// <summary>
    /// Records whether the loop sound was last switched on, so Update does not post the start event
    /// every frame.
    /// </summary>
    private bool soundOn;
    public GameObject ParticleBuff;
    public Defolt defolt;

    /// <summary>
    /// Caches the animator that each tower type drives; LineRender and RarticleSystem use no
    /// animator anywhere in this class.
    /// </summary>
    void Awake()
    {
        fireRateLast = rateFire;

        switch (towerType)
        {
            case TowerType.Shoot:
                anim = Rotate.transform.parent.GetComponent<Animator>();
                break;
            case TowerType.ShootLazer:
                anim = Rotate.transform.parent.GetComponent<Animator>();
                break;
            case TowerType.Hammer:
                anim = Hammer.GetComponent<Animator>();
                break;
            case TowerType.MachineGun:
                anim = GetComponent<Animator>();
                break;
            default:
                break;
        }
    }

    void onEnable()
    {
        ParticleBuff.SetActive(false);
    }
    void Start()
    {
        tm = TowerManager.Instance;
        // The manager's shared particle object overwrites any value set in the inspector.
        BoostBuff = tm.ParticleBuff;
        em = EnemyManager.enemyManager;
        pos = Vector3.forward;
    }

    void Update()
    {
        // A rate of 0 would stop discrete hits and make the continuous damage formula divide by
        // zero, so the stored fallback is restored first.
        if (rateFire == 0) rateFire = fireRateLast;
        // With no enemies the tower idles, and effects, animation and sound are switched off every
        // frame until enemies appear.
        if (em.Enemy.Count == 0)
        {
            setAnim(false);
            return;
        }
        // Acquire a new target; setAnim(false) also clears the effect left from the previous one,
        // and the switch below turns it back on only once the target is in range.
        if (indexEnemy == -1)
        {
            indexEnemy = DistanceOnEnemy();
            setAnim(false);
        }
        // Enemies leaving the list can push the stored index past the end, so it is checked
        // against the count here before use.
        if (indexEnemy >= 0 && em.Enemy.Count > 0 && indexEnemy < em.Enemy.Count)
        {
            GameObject nearEnemy = em.Enemy[indexEnemy];

            dist = (transform.position - nearEnemy.transform.position).magnitude;
            if (dist <= maxDist)
            {
                // The hit timer advances only while the target is in range.
                timeRate += Time.deltaTime;
                // Fire runs before the switch enables LineRender or RarticleSystem, so after
                // setAnim(false) the first in-range frame deals no continuous damage and damage
                // starts on the next frame.
                Fire(indexEnemy);


                switch (towerType)
                {
                    case TowerType.Shoot:
                        switch (nearEnemy.GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Fly:
                                Vector3 rotateFly = Rotate.transform.position;
                                // The lerped point lies on the segment from the turret to the aim
                                // point, so while deltaTime is above zero LookAt faces the target
                                // directly; the small factor does not slow the turn.
                                rotateFly = Vector3.Lerp(rotateFly, nearEnemy.transform.GetChild(0).transform.position, Time.deltaTime * 0.1f);
                                Rotate.transform.LookAt(rotateFly);
                                break;
                            case Enemy.EnemyType.Walk:
                                Vector3 rotateWalk = Rotate.transform.position;
                                rotateWalk = Vector3.Lerp(rotateWalk, nearEnemy.transform.position + nearEnemy.transform.up * 0.5f, Time.deltaTime * 0.1f);
                                Rotate.transform.LookAt(rotateWalk);
                                break;
                            default:
                                break;
                        }
                        // anim.speed equals rateFire, so a rate of 2 plays the attack clip at
                        // double speed.
                        anim.SetBool("attack", true);
                        anim.speed = rateFire;
                        break;
                    case TowerType.ShootLazer:
                        switch (nearEnemy.GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Fly:
                                // The laser turret aims at once, with no lerp; flyers are aimed at
                                // their first child.
                                Rotate.transform.LookAt(nearEnemy.transform.GetChild(0).transform.position);
                                break;
                            case Enemy.EnemyType.Walk:
                                Rotate.transform.LookAt(nearEnemy.transform.position + nearEnemy.transform.up * 0.5f);
                                break;
                            default:
                                break;
                        }
                        anim.SetBool("attack", true);
                        anim.speed = rateFire;
                        break;
                    case TowerType.LineRender:
                        // The End child and both line points follow the target every frame; flyers
                        // are aimed at their first child, walkers two units above their pivot.
                        LineRender.SetActive(true);
                        switch (nearEnemy.GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Fly:
                                LineRender.transform.Find("End").transform.position = nearEnemy.transform.GetChild(0).transform.position;
                                LineRender.GetComponent<LineRenderer>().SetPosition(0, LineRender.transform.position);
                                LineRender.GetComponent<LineRenderer>().SetPosition(1, nearEnemy.transform.GetChild(0).transform.position);
                                break;
                            case Enemy.EnemyType.Walk:
                                LineRender.transform.Find("End").transform.position = nearEnemy.transform.position + nearEnemy.transform.up * 2.0f;
                                LineRender.GetComponent<LineRenderer>().SetPosition(0, LineRender.transform.position);
                                LineRender.GetComponent<LineRenderer>().SetPosition(1, nearEnemy.transform.position + nearEnemy.transform.up * 2.0f);
                                break;
                            default:
                                break;
                        }
                        // The loop sound starts here only at normal speed, not while paused or
                        // boosted.
                        if (!soundOn && Time.timeScale == 1)
                        {
                            SoundTower(true);
                        }
                        break;
                    case TowerType.RarticleSystem:
                        RarticleSystem.SetActive(true);
                        switch (nearEnemy.GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Fly:
                                RarticleSystem.transform.LookAt(nearEnemy.transform.GetChild(0).transform.position);
                                break;
                            case Enemy.EnemyType.Walk:
                                // Walkers are aimed one unit above their pivot.
                                RarticleSystem.transform.LookAt(nearEnemy.transform.position + nearEnemy.transform.up);
                                break;
                            default:
                                break;
                        }
                        if (!soundOn && Time.timeScale == 1)
                        {
                            SoundTower(true);
                        }
                        break;
                    case TowerType.Hammer:
                        // Hammer turns only about the vertical axis, and gradually through
                        // LookAtPos's per-frame lerp, unlike the instant aim of the other types.
                        Vector3 pos = LookAtPos(nearEnemy.transform.position, Hammer.transform.parent, 1);
                        Hammer.transform.parent.LookAt(new Vector3(pos.x, Hammer.transform.parent.position.y, pos.z));
                        anim.SetBool("attack", true);
                        anim.speed = rateFire;
                        break;
                    case TowerType.MachineGun:
                        // MachineGun aims Rotate and draws its tracer line the way LineRender
                        // does, and it sets the attack flag without changing the animation speed.
                        LineRender.SetActive(true);
                        switch (nearEnemy.GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Fly:
                                Rotate.transform.LookAt(nearEnemy.transform.GetChild(0).transform.position);
                                LineRender.transform.Find("End").transform.position = nearEnemy.transform.GetChild(0).transform.position;
                                LineRender.GetComponent<LineRenderer>().SetPosition(0, LineRender.transform.position);
                                LineRender.GetComponent<LineRenderer>().SetPosition(1, nearEnemy.transform.GetChild(0).transform.position);
                                break;
                            case Enemy.EnemyType.Walk:
                                Rotate.transform.LookAt(nearEnemy.transform.position + nearEnemy.transform.up * 2.0f);
                                LineRender.transform.Find("End").transform.position = nearEnemy.transform.position + nearEnemy.transform.up * 2.0f;
                                LineRender.GetComponent<LineRenderer>().SetPosition(0, LineRender.transform.position);
                                LineRender.GetComponent<LineRenderer>().SetPosition(1, nearEnemy.transform.position + nearEnemy.transform.up * 2.0f);
                                break;
                            default:
                                break;
                        }
                        if (!soundOn && Time.timeScale == 1)
                        {
                            SoundTower(true);
                        }
                        anim.SetBool("attack", true);
                        break;
                    default:
                        break;
                }
                if (freezing.on)
                {
                    float speedBase = nearEnemy.GetComponent<Enemy>().speed;
                    float speed = ((speedBase / 100) * (100 - freezing.speedInPrecent));
                    // A new coroutine starts every frame the tower keeps the target in range, and
                    // takes over the last one, so the slow ends freezing.time after the last frame.
                    // It runs on the enemy, so a tower sold or upgraded meanwhile does not stop it.
                    nearEnemy.GetComponent<Enemy>().StartCoroutine(nearEnemy.GetComponent<Enemy>().Freezing(freezing.time, speed, freezing.speedInPrecent));
                }
                // Death is checked after this frame's damage; the count check keeps the index
                // inside the list before it is passed to EnemyManager.
                if (nearEnemy.GetComponent<Enemy>().health <= 0 && em.Enemy.Count > indexEnemy)
                {
                    em.DeadEnemy(indexEnemy, true, true);
                }

            }
            else
            {
                // A full period on the timer makes the next discrete hit land on the first frame a
                // target is in range again.
                timeRate = rateFire;
                indexEnemy = -1;
                setAnim(false);
            }
        }
        else
        {
            // The index is past the list end, so it is dropped and the next frame picks a new
            // target.
            indexEnemy = -1;
        }
    }

    /// <summary>
    /// Switches the idle or attack visuals and the sound together; Update calls it only with false,
    /// and the attack states are set directly in Update's own switch.
    /// </summary>
    private void setAnim(bool value)
    {
        SoundTower(value);
        switch (towerType)
        {
            case TowerType.Shoot:
                anim.SetBool("attack", value);
                break;
            case TowerType.ShootLazer:
                Lazer.SetActive(value);
                anim.SetBool("attack", value);
                break;
            case TowerType.LineRender:
                LineRender.SetActive(value);
                break;
            case TowerType.RarticleSystem:
                RarticleSystem.SetActive(value);
                break;
            case TowerType.Hammer:
                anim.SetBool("attack", value);
                break;
            case TowerType.MachineGun:
                anim.SetBool("attack", value);
                LineRender.SetActive(value);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Applies this frame's damage to em.Enemy[indexEnemy], so the caller must already have checked
    /// the index.
    /// </summary>
    public void Fire(int indexEnemy)
    {
        // Random roll between 90% and 110% of Damage: Damage 30 gives a value from 27 to 33.
        float min = Damage / 100.0f * 90;
        float max = Damage / 100.0f * 110;
        float dm = Random.Range(min, max);
        switch (towerType)
        {
            // Continuous types drain dm / rateFire / 2 health per second while their effect is
            // active, for example 30 / 1 / 2 = 15 per second, and they zero timeRate on each such
            // frame.
            case TowerType.MachineGun:
                if (LineRender.active)
                {
                    em.Enemy[indexEnemy].GetComponent<Enemy>().health -= dm / rateFire * Time.deltaTime / 2;
                    timeRate = 0;
                    break;
                }
                break;
            case TowerType.LineRender:
                if (LineRender.active)
                {
                    em.Enemy[indexEnemy].GetComponent<Enemy>().health -= dm / rateFire * Time.deltaTime / 2;
                    timeRate = 0;
                    // Tesla towers add chained damage around the target on top of the beam.
                    if (GetComponent<TowerUpgrade>().towerType == TowerUpgrade.TowerType.tesla)
                    {
                        TeslaDamage(dm);
                    }
                }
                break;
            case TowerType.RarticleSystem:
                if (RarticleSystem.active)
                {
                    em.Enemy[indexEnemy].GetComponent<Enemy>().health -= dm / rateFire * Time.deltaTime / 2;
                    timeRate = 0;
                    break;
                }
                break;
            default:
                break;
        }

        // Discrete hit once the timer reaches rateFire; the sound is started here for any type and
        // at any time scale.
        if (timeRate >= rateFire)
        {
            if (!soundOn)
            {
                SoundTower(true);
            }
            switch (towerType)
            {
                case TowerType.ShootLazer:
                    Lazer.SetActive(false);
                    // The roll is truncated, so 32.7 takes 32 health; the laser object is hidden
                    // and the timer restarts.
                    em.Enemy[indexEnemy].GetComponent<Enemy>().health -= ((int)dm);
                    timeRate = 0;
                    break;
                case TowerType.LineRender:
                    if (LineRender.active)
                    {
                        em.Enemy[indexEnemy].GetComponent<Enemy>().health -= ((int)dm);
                        timeRate = 0;
                    }
                    break;
                case TowerType.RarticleSystem:
                    if (RarticleSystem.active)
                    {
                        em.Enemy[indexEnemy].GetComponent<Enemy>().health -= ((int)dm);
                        timeRate = 0;
                    }
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Returns the slot of the nearest enemy strictly closer than maxDist whose kind passes
    /// towerTypeAttack, or -1; because distMax starts at maxDist, an enemy exactly at maxDist is
    /// not picked, although Update keeps firing at a target at that distance.
    /// </summary>
    private int DistanceOnEnemy()
    {
        float distMax = maxDist;
        int indexE = -1;
        if (em.Enemy.Count != 0)
        {
            foreach (GameObject enemy in em.Enemy)
            {


                float tmpDist = Vector3.Distance(transform.position, enemy.transform.position);
                if (tmpDist <= maxDist && tmpDist < distMax)
                {
                    switch (towerTypeAttack)
                    {
                        case TowerTypeAttack.Both:
                            distMax = tmpDist;
                            // FindIndex returns the first slot that holds this same object.
                            indexE = em.Enemy.FindIndex(o => o == enemy);
                            break;
                        case TowerTypeAttack.Walk:
                            if (enemy.GetComponent<Enemy>().type == Enemy.EnemyType.Walk)
                            {
                                distMax = tmpDist;
                                indexE = em.Enemy.FindIndex(o => o == enemy);
                            }
                            break;
                        case TowerTypeAttack.Fly:
                            if (enemy.GetComponent<Enemy>().type == Enemy.EnemyType.Fly)
                            {
                                distMax = tmpDist;
                                indexE = em.Enemy.FindIndex(o => o == enemy);
                            }
                            break;
                    }


                }
            }
        }
        return indexE;
    }
    /// <summary>
    /// Posts the start or stop loop event picked by the TowerUpgrade type; only crystal, gatling
    /// and tesla have events, and the other types post nothing but still update soundOn. While
    /// Sound.soundChange is false nothing changes, soundOn included.
    /// </summary>
    public void SoundTower(bool on)
    {
        if (Sound.soundChange)
        {
            TowerUpgrade tu = GetComponent<TowerUpgrade>();
            if (on)
            {
                soundOn = true;
                switch (tu.towerType)
                {
                    case TowerUpgrade.TowerType.crystal:
                        AkSoundEngine.PostEvent("crystalShootOn", this.gameObject);
                        break;
                    case TowerUpgrade.TowerType.gatling:
                        AkSoundEngine.PostEvent("gatlingShootOn", this.gameObject);
                        break;
                    case TowerUpgrade.TowerType.tesla:
                        AkSoundEngine.PostEvent("teslaShootOn", this.gameObject);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                soundOn = false;
                switch (tu.towerType)
                {
                    case TowerUpgrade.TowerType.crystal:
                        AkSoundEngine.PostEvent("crystalShootOff", this.gameObject);
                        break;
                    case TowerUpgrade.TowerType.gatling:
                        AkSoundEngine.PostEvent("gatlingShootOff", this.gameObject);
                        break;
                    case TowerUpgrade.TowerType.tesla:
                        AkSoundEngine.PostEvent("teslaShootOff", this.gameObject);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Sets only the fallback; rateFire itself takes this value the next time it reads 0 in Update.
    /// </summary>
    public void WriteFireRate(float speed)
    {
        fireRateLast = speed;
    }
    public float ReadFireRate()
    {
        return fireRateLast;
    }
    /// <summary>
    /// Chains damage from the current target to every enemy within 10 units of it, the target
    /// included since its own distance is 0, taking damage * 0.25 / rateFire per second from each:
    /// 30 at rate 1 is 7.5 per second. The beam gets a third point, left at the last enemy in list
    /// order that passed the check.
    /// </summary>
    void TeslaDamage(float damage)
    {
        // Drops an index that is past the end of the list.
        if (em.Enemy.Count <= indexEnemy)
        {
            indexEnemy = -1;
            return;
        }
        GameObject nearEnemy = em.Enemy[indexEnemy];
        float teslaAttack = 10;
        LineRender.GetComponent<LineRenderer>().positionCount = 3;
        foreach (GameObject tmpEnemy in em.Enemy)
        {
            float newdist = Vector3.Distance(nearEnemy.transform.position, tmpEnemy.transform.position);
            {
                if (newdist < teslaAttack)
                {
                    LineRender.GetComponent<LineRenderer>().SetPosition(2, tmpEnemy.transform.position + nearEnemy.transform.up * 2);
                    tmpEnemy.GetComponent<Enemy>().health -= (damage * 0.25f) / rateFire * Time.deltaTime;
                }
            }
        }
    }


    /// <summary>
    /// Returns a point between one unit ahead of tr and one unit toward the target, moved speed *
    /// deltaTime of the way, so repeated frames turn tr gradually; at speed 1 and 60 fps each frame
    /// closes about 1.7% of the gap. The stored y holds tr's height rather than a direction, and
    /// the Hammer caller replaces y anyway.
    /// </summary>
    private Vector3 LookAtPos(Vector3 targetPosition, Transform tr, float speed = 1f)
    {
        Vector3 pos = (targetPosition - tr.position).normalized;
        pos.y = tr.position.y;

        return Vector3.Lerp(tr.position + tr.forward, tr.position + pos, speed * Time.deltaTime);
    }






}
