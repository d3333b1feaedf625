/*
 * Handles enemies that reach the tower's trigger. Each one costs the player health, plays the hit
 * animation and sound, and is pulled from play: it is despawned back to the Enemy pool and removed
 * from the enemy list.
 */
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class MainTower : MonoBehaviour
{

    EnemyManager em;
    private SpawnPool shapesPool;

    void Start()
    {
        shapesPool = PoolManager.Pools["Enemy"];
        em = EnemyManager.enemyManager;
    }


    void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Enemy")
        {
            if (Sound.soundChange)
                AkSoundEngine.PostEvent("healthMinus", gameObject);

            lvl.health -= other.GetComponent<Enemy>().Damage;

            FindObjectOfType<Health>().transform.parent.transform.parent.GetComponent<Animator>().Play("HIT");

            // The index is found before the removal at the end, so DeadEnemy gets the enemy's
            // current position in the list.
            int indexEnemy = em.Enemy.FindIndex(o => o == other.gameObject);

            em.GetComponent<TowerManager>().DeadEnemy(indexEnemy);

            shapesPool.Despawn(other.transform);
            other.GetComponent<Enemy>().DestInWave();
            // This runs last so the index used by DeadEnemy and the removal point at the same
            // enemy.
            em.Enemy.RemoveAt(indexEnemy);
        }
    }

}
