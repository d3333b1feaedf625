/*
 * Keeps the list of enemies in play and runs the shared steps when one dies. DeadEnemy pays the
 * kill reward once, shows it as floating text and records the kill in Achievements. It also tells
 * the TowerManager on the same object, plays the death animation, stops the path and schedules the
 * body's despawn back to the "Enemy" pool. Removal from the list is normally queued and done in
 * LateUpdate, so callers that loop over Enemy or hold indices within the same frame stay valid.
 * When the list is empty, Update stops every tower's attack visuals.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour 
{
    public List<GameObject> Enemy;
    /// <summary>
    /// Set by the last Awake; arrows, spells and enemies reach the manager through it.
    /// </summary>
    public static EnemyManager enemyManager { get; private set; }

    private lvl lvl;
    TowerManager tm;
    public GameObject MoneyKillObj;
    public Camera MainCamera;
    public Transform Canvas;

    /// <summary>
    /// Holds enemies queued for removal by DeadEnemy until LateUpdate clears them.
    /// </summary>
    private List<GameObject> removeAfter = new List<GameObject>();

    void Awake()
    {
        enemyManager = this;
        MainCamera = FindObjectOfType<Camera>();
        Canvas = FindObjectOfType<Canvas>().transform;
    }

    // Use this for initialization
    void Start () 
    {
        lvl = global::lvl.level;
        tm = TowerManager.Instance;
        shapesPool = PathologicalGames.PoolManager.Pools["Enemy"];
    }

    private PathologicalGames.SpawnPool shapesPool;

    /// <summary>
    /// количество монет за убийство
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="Money"></param>
    public void PlusMoney(Vector3 pos, int Money)
    {
        GameObject obj = Instantiate(MoneyKillObj, pos, Quaternion.identity);
        // The text is parented under the canvas's first child so it shows in the UI.
        obj.transform.SetParent(Canvas.GetChild(0));
        obj.GetComponent<Text>().text = "+" + System.Convert.ToString(Money);

        lvl.money += Money;
    }

    public void DeadEnemy(int i, bool kill = true, bool deleteAfter = true)
    {
        // An index past the end of the list is ignored.
        if(Enemy.Count <= i)
        {
            return;
        }

        Enemy enemy = Enemy[i].GetComponent<Enemy>();

        // The reward is paid only for an enemy that is not already dead or queued, so repeat calls
        // for one death pay once.
        if (kill == true && enemy.willBeKilled == false && enemy.dead == false)
        {
            GameObject obj = Instantiate(MoneyKillObj, MainCamera.WorldToScreenPoint(Enemy[i].transform.position), Quaternion.identity);
            obj.transform.SetParent(Canvas.GetChild(0));
            obj.GetComponent<Text>().text = "+" + System.Convert.ToString(enemy.MoneyKill);

            lvl.money += enemy.MoneyKill;
            
            // Achievement Manager register
            Achievements.SetEnemyKill(Enemy[i].GetComponent<Enemy>());
        }

        // This call comes before any removal, so TowerManager sees the same index.
        GetComponent<TowerManager>().DeadEnemy(i);
        
        enemy.anim.Play(1);
        Enemy[i].GetComponent<SWS.splineMove>().Pause(0);

        // The body despawns 4 seconds later unless it was already marked dead.
        if (!enemy.dead)
        {
            StartCoroutine("DestroyEnemy", Enemy[i]);
        }

        // Walk enemies are marked dead after 1 second, which starts their sinking in Enemy.Update;
        // fly enemies are marked dead at once.
        if (enemy.type == global::Enemy.EnemyType.Walk)
        {
            StartCoroutine("EnemyDown", Enemy[i]);
        }
        else
        {
            enemy.dead = true;
        }

        if (deleteAfter)
        {
            if (enemy.willBeKilled == false)
            {
                removeAfter.Add(Enemy[i]);
                enemy.willBeKilled = true;
            }
        }
        else
        {
            // Immediate removal shifts every later index down by one.
            Enemy.RemoveAt(i);
        }
    }

    void LateUpdate()
    {
        if(removeAfter.Count > 0)
        {
            foreach (var item in removeAfter)
            {
                Enemy.Remove(item);
            }
            removeAfter = new List<GameObject>();
        }
    }

    IEnumerator EnemyDown(GameObject enemy)
    {
        yield return new WaitForSeconds(1);
        enemy.GetComponent<Enemy>().dead = true;
    }

    IEnumerator DestroyEnemy(GameObject enemy)
    {
        yield return new WaitForSeconds(4);
        // An object the pool has already despawned is skipped.
        if (enemy.activeSelf == true)
        {
            shapesPool.Despawn(enemy.transform);
        }
    }

    // Update is called once per frame
    void Update() 
    {
        // With no enemies left, towers stop their attack animation and turn off their beam or
        // particle objects.
        if(Enemy.Count == 0)
        {
            foreach (var tower in tm.Towers)
            {
                if (tower.anim != null)
                    tower.anim.SetBool("attack", false);

                switch (tower.towerType)
                {
                    case Tower.TowerType.LineRender:
                        tower.LineRender.SetActive(false);
                        break;

                    case Tower.TowerType.RarticleSystem:
                        tower.RarticleSystem.SetActive(false);
                        break;
                }
            }
        }
    }
}
