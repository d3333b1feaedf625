/*
 * Runs one enemy wave in three phases. startWave fills a marker bar as a countdown and then allows
 * spawning. Update spawns the enemies of OrderEnemy in order from the "Enemy" pool at even
 * intervals along the path. Once every spawned enemy is gone from enemyWaveInWorld, it reports to
 * WaveManager once. Tapping the marker calls StartGame, which skips the rest of the countdown and
 * pays a bonus for the time left.
 */
using System.Linq.Expressions;
using System.Resources;
using PathologicalGames;
using SWS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class Wave : MonoBehaviour
{
    [System.Serializable]
    public class wave
    {
        public int idWave;
        public GameObject[] OrderEnemy;
        public float startTime = 10;
        public float TimeWave = 3;
        public float timeAllWave = 13;
    }
    public wave waves;
    public Transform pointResp;
    public PathManager Path;
    public GameObject EnemieMarcker;
    private Image fill;
    private bool mayStartWave;

    private SpawnPool shapesPool;
    private EnemyManager em;
    private WaveManager wm;
    private lvl lvl;
    public List<GameObject> enemyWaveInWorld;
    private float NextWaveTime;
    private float time; 

    private int curentEnemy;
    private bool wavePassed;
    private bool enemyInWorld;

    private void Awake()
    {
        fill = EnemieMarcker.transform.Find("Fill").GetComponent<Image>();
        em = FindObjectOfType<EnemyManager>();
        wm = FindObjectOfType<WaveManager>();
        lvl = FindObjectOfType<lvl>();    
    }
    public IEnumerator startWave()
    {
        EnemieMarcker.SetActive(true);
        fill.fillAmount = 0;
        EnemieMarcker.GetComponent<TapWaveStart>().wave = this;
        // NextWaveTime grows by a fifth of the frame delta per step, so the bar moves slower than
        // elapsed time. The fill is NextWaveTime / TimeWave, so 1.5 of 3 gives 0.5.
        while (NextWaveTime <= waves.TimeWave)
        {
            yield return new WaitForSeconds(0.02f);
            NextWaveTime += Time.deltaTime/5;
            fill.fillAmount = (NextWaveTime * 100 / waves.TimeWave)/100;
        }
        NextWaveTime = 0;
        EnemieMarcker.SetActive(false);
        mayStartWave = true;
    }
    void Start()
    {
        shapesPool = PoolManager.Pools["Enemy"];
        
    }

    void Update()
    {
        // The pool may not be registered yet when Start runs, so the lookup is retried each frame
        // until it succeeds.
        if (shapesPool == null)
        {
            shapesPool = PoolManager.Pools["Enemy"];
        }
        if (!wavePassed)
        {
            if (mayStartWave)
            {
                time += Time.deltaTime;
                if (curentEnemy <waves.OrderEnemy.Length)
                {
                    
                    // Spreads the spawns evenly over timeAllWave, so 13 seconds with 5 enemies
                    // spawns one every 2.6 seconds.
                    float allTimeWave = waves.timeAllWave / waves.OrderEnemy.Length;

                    if (time  >= allTimeWave )
                    {
                        time= 0;
                        RespawnEnemy(curentEnemy);
                        
                    }

                }
                else
                {
                    // Every enemy has spawned, and from here the wave waits for its world list to
                    // empty.
                    mayStartWave = false;
                    curentEnemy = 0;
                    enemyInWorld = true;
                }
            }
            else if (enemyWaveInWorld.Count == 0 && enemyInWorld)
            {
                wm.waveEnd(this);
                wavePassed = true;   
            }
        }

    }
    void RespawnEnemy(int enemy)
    {
        // The enemy is tagged with this wave and placed at the spawn point before its path is
        // assigned and movement begins.
        GameObject newEnemy = shapesPool.Spawn(waves.OrderEnemy[enemy]).gameObject;       
        newEnemy.GetComponent<Enemy>().idWave = this;
        newEnemy.transform.position = pointResp.position;
        em.Enemy.Add(newEnemy);
        newEnemy.GetComponent<splineMove>().pathContainer = Path;
        newEnemy.GetComponent<splineMove>().StartMove();
        curentEnemy++;
        enemyWaveInWorld.Add(newEnemy);
    }
    public void StartGame()
    {
        // The cast applies before multiplying, so with TimeWave 3 and NextWaveTime 1.4 the bonus
        // is (int)1.6 * 10 = 10.
        int money =(int)(waves.TimeWave - NextWaveTime)*10;
        EnemyManager.enemyManager.PlusMoney(EnemieMarcker.transform.position, money);
        NextWaveTime = waves.TimeWave;
        StopCoroutine(startWave());
        EnemieMarcker.SetActive(false);
        mayStartWave = true;
    }
}
