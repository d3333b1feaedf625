/*
 * Sequences the scene's Wave objects by idWave. While no countdown is pending, Update finds the
 * wave matching curentWave and starts a startTime countdown. When that countdown expires,
 * StartWave launches the wave and moves to the next id. If no wave is active after the first has
 * started, the pending countdown is cut short and the next wave launches at once. When as many
 * waves have started as AllWaves holds and none remain active, lvl.EndGame is set after two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveManager : MonoBehaviour
{

    public int curentWave=1;

    private Wave[] waves ;
    public static WaveManager Instance { get; private set; }
 
    public List<Wave> AllWaves;
    public List<Wave> ActivWaves;

    private EnemyManager em;
    private lvl lvl;
    public int waveCountLast;
    public int wavepassed;
    private bool waveActived;
    private Wave actived;
    private IEnumerator nextWave;
    public bool EndGame;

    private bool soundFight = true;
    private void Awake()
    {
        Instance = this;
        // Gathered in Awake, so every Wave present at load is found before Start copies them into
        // AllWaves.
        waves = FindObjectsOfType<Wave>();
        
    }
    void Start()
    {
        em = EnemyManager.enemyManager;
        lvl = lvl.level;
        Sound.Music("calmMusic");
        foreach (Wave item in waves)
        {
           AllWaves.Add(item);
        }
    }
    void Update()
    {
        // StartCoroutine runs timeNextWave up to its first yield immediately, so waveActived turns
        // true within this loop.
        if (waveActived == false)
        {
            foreach (Wave item in AllWaves)
            {
                if (item.waves.idWave == curentWave)
                {
                  nextWave = timeNextWave(item.waves.startTime, item);
                  StartCoroutine(nextWave);
                  actived = item;
                }

            }
        }  
        
        // wavepassed counts waves started, not cleared, and emptiness of ActivWaves confirms the
        // last wave has been cleared.
        if (wavepassed == AllWaves.Count && ActivWaves.Count ==0)
        {
            StartCoroutine(endGame());
            EndGame = true;
        }   
        
        // soundFight switches to fight music only once, on the first active wave.
        if (ActivWaves.Count>0 && soundFight)
        {     
            Sound.Music("fightMusic");
            soundFight = false;
        }
        // Requiring wavepassed != 0 lets the first wave wait its full startTime, while later waves
        // start as soon as the field is clear.
        if (ActivWaves.Count == 0 && waveActived==true && wavepassed !=0)
        {
            Debug.Log("Stop cor");
            StopCoroutine(nextWave);
            StartWave(actived);
        }
    }

    /// <summary>
    /// Clearing waveActived lets the next Update schedule the countdown for the following idWave.
    /// </summary>
    void StartWave(Wave wave)
    {
        StartCoroutine(wave.startWave());
        ActivWaves.Add(wave);
        curentWave++;
        waveActived = false;
        wavepassed++;
    }

    IEnumerator timeNextWave(float timeWave, Wave wave)
    {
        float time = 0;
        waveActived = true;
        while (true)
        {

            yield return new WaitForSeconds(0.02f);
            
            time += Time.deltaTime;          
            if (time>= timeWave)
            {
                // Avoids starting a wave twice if it was already launched early.
                if(!ActivWaves.Contains(wave))
                {
                    StartWave(wave);
                }
                break;
            }
        }
    }

    IEnumerator endGame()
    {
        
        yield return new WaitForSeconds(2f);
        lvl.EndGame = true;
    }

    /// <summary>
    /// Called by Wave once its enemies are gone, and this drives both the early-start and
    /// end-of-game checks.
    /// </summary>
    public void waveEnd(Wave wave)
    {
        ActivWaves.Remove(wave);
    }
}
