/*
 * Runs an area spell with a cooldown button. DamageAreaButton toggles aiming mode. While aiming is
 * on, ClickOn raycasts from the mouse and spawns the spell object at the hit point. It then turns
 * aiming off and starts the object's removal, the cooldown, the delayed damage and the spell
 * counter in Achievements. During the cooldown Update fills the button image and shows a
 * countdown, and while the spell object exists it shakes the camera. Static copies of the button
 * objects let DamageAreaOff reset the button without a reference to this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DamageArea : MonoBehaviour
{
    public GameObject DamageAreaPref;
    /// <summary>
    /// This aiming flag is static so DamageAreaOff can clear it; every DamageArea shares it.
    /// </summary>
    private static bool Damagearea;
    private RaycastHit hit;
    /// <summary>
    /// Holds the live spell object. TimeDamage destroys it, which also stops the shake.
    /// </summary>
    private GameObject c;
    /// <summary>
    /// Holds the offset added to the camera last frame, which is taken back before the next one is
    /// applied.
    /// </summary>
    private Vector3 shake;

    public float time;
    public float timeRestart;
    public float Damage;
    public float Radius;

    public Image image;
    public Text timer;

    EnemyManager em;
    /// <summary>
    /// Counts the seconds elapsed in the current cooldown; RestartButton resets it.
    /// </summary>
    private float timeRest;
    /// <summary>
    /// False during the cooldown, which blocks both the toggle and the cast.
    /// </summary>
    private bool mayClick = true;

    public GameObject Normal;
    public GameObject Pressed;
    public GameObject damageArea_btn;

    public static GameObject NormalS;
    public static GameObject PressedS;
    public static GameObject damageArea_btnS;
    void Awake()
    {
        // Each Awake overwrites these, so with more than one DamageArea the last one to wake owns
        // the static reset.
        NormalS = Normal;
        PressedS = Pressed;
        damageArea_btnS = damageArea_btn;
    }

    // Use this for initialization
    void Start()
    {
        em = EnemyManager.enemyManager;
    }

    // Update is called once per frame
    void Update()
    {
        if (mayClick == false)
        {
            // The fill rises 1/timeRestart per second, from the 0 set in ClickOn to full after
            // timeRestart seconds. For example, timeRestart 20 adds 0.05 per second.
            image.fillAmount += 1.0f / timeRestart * Time.deltaTime;
            timeRest += Time.deltaTime;

            // The countdown shows only in the last 5 seconds and is truncated: timeRestart 30 with
            // 26.4 elapsed shows 3.
            if (timeRestart - timeRest <= 5)
            {
                timer.gameObject.SetActive(true);
                int timer_ = (int)(timeRestart - timeRest);
                timer.text = timer_.ToString();
            }
        }

        // timeDamage
        if (c != null || shake != Vector3.zero)
        {
            // Shakes the camera up to 0.2 per axis each frame while the spell object exists;
            // TimeDamage destroys it after time seconds. Each shake is taken back the next frame,
            // so the camera ends where it was.
            Camera MainCamera = FindObjectOfType<Camera>();
            MainCamera.transform.position -= shake;
            shake = c != null ? new Vector3(Random.Range(-.2f, .2f), Random.Range(-.2f, .2f), Random.Range(-.2f, .2f)) : Vector3.zero;
            MainCamera.transform.position += shake;
        }
    }

    public void DamageAreaButton()
    {
        if (mayClick == false)
        {
            return;
        }

        // Pressing again before casting cancels aiming.
        Damagearea = !Damagearea;

        if (Damagearea)
        {
            Pressed.SetActive(true);
            Normal.SetActive(false);
            damageArea_btn.SetActive(true);
        }
        else
        {
            Pressed.SetActive(false);
            Normal.SetActive(true);
            damageArea_btn.SetActive(false);
        }
    }

    IEnumerator TimeDamage()
    {
        yield return new WaitForSeconds(time);
        Destroy(c);
    }

    IEnumerator RestartButton()
    {
        // Ends the cooldown after timeRestart seconds, in step with the fill and countdown in
        // Update.
        yield return new WaitForSeconds(timeRestart);
        mayClick = true;
        timer.gameObject.SetActive(false);
        timeRest = 0;
    }

    public static void DamageAreaOff()
    {
        Damagearea = false;
        PressedS.SetActive(false);
        NormalS.SetActive(true);
        damageArea_btnS.SetActive(false);
    }

    public void ClickOn()
    {
        if (Damagearea && mayClick)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A click that hits no collider casts nothing and leaves aiming on.
            if (Physics.Raycast(ray, out hit))
            {
                // Do something with the object that was hit by the raycast.
                c = Instantiate(DamageAreaPref, hit.point, Quaternion.identity);

                // звук метеоритного дождя
                if (Sound.soundChange)
                {
                    AkSoundEngine.PostEvent("soundMeteorite", gameObject);
                }

                // Aiming turns off and the cooldown starts only after a cast actually lands.
                DamageAreaOff();
                mayClick = false;
                image.fillAmount = 0;

                StartCoroutine("TimeDamage");
                StartCoroutine("RestartButton");

                // Damage
                StartCoroutine(damageEnemy());

                // Achievement Manager register
                Achievements.SetCountSpells();
            }
        }
    }

    IEnumerator damageEnemy()
    {
        // Damage lands 2 seconds after the cast, measured from the spell object's position. Each
        // enemy within Radius takes 90–110% of Damage, e.g. Damage 200 gives 180 to 220.
        yield return new WaitForSeconds(2);
        // Deaths here go through DeadEnemy's deferred removal, so the list does not change during
        // this loop.
        foreach (GameObject enemy in em.Enemy)
        {
            Enemy enemyP = enemy.GetComponent<Enemy>();
            float distance = Vector3.Distance(c.transform.position, enemy.transform.position);

            if (distance <= Radius)
            {
                float damageAreaMin = (Damage / 100f) * 90f;
                float damageAreaMax = (Damage / 100f) * 110f;
                float damage_ = Random.Range(damageAreaMin, damageAreaMax);

                enemyP.health -= (int)damage_;
                CheackHealth(enemy);
            }
        }
    }

    public void CheackHealth(GameObject enemy)
    {
        int i = em.Enemy.IndexOf(enemy);
        Enemy enemyP = em.Enemy[i].GetComponent<Enemy>();

        // The dead test keeps an enemy already dying from being handled a second time.
        if (i >= 0 && enemyP.dead != true && enemyP.health <= 0)
        {
            em.DeadEnemy(i);
        }
    }
}
