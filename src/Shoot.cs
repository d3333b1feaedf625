/*
 * Drives one tower's firing. Start finds the Tower on the parent or the grandparent. Attack then
 * works from tower.indexEnemy into EnemyManager's enemy list. Shooting towers spawn pooled arrows
 * that share out the damage. Laser towers aim and stretch a line renderer at the target, and
 * AttackEnd hides the laser again. Each frame, CheackEnemy clears the attack animator flag once
 * the tower has no target, which is marked by index -1.
 */
using UnityEngine;
using PathologicalGames;

public class Shoot : MonoBehaviour
{

    public Tower tower;
    EnemyManager em;
    Animator anim;

    void Start()
    {
        // The parent is checked first. If neither level has a Tower, the inspector value is kept.
        if (transform.parent.GetComponent<Tower>())
        {
            tower = transform.parent.GetComponent<Tower>();
        }
        else if (transform.parent.transform.parent.GetComponent<Tower>())
        {
            tower = transform.parent.transform.parent.GetComponent<Tower>();
        }
        em = EnemyManager.enemyManager;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        CheackEnemy();
    }

    public void Attack()
    {
        // Fires only at a valid target: -1 means none, and an index at or past the list count
        // means the list has shrunk, so the target is cleared instead.
        if (tower.indexEnemy != -1 && em.Enemy.Count > tower.indexEnemy)
        {
            Debug.Log("shoot");

            switch (tower.towerType)
            {
                case Tower.TowerType.Shoot:

                    SoundTower();

                    // One arrow is spawned per fire point, all taken from the Arrow pool and
                    // facing the rotating part's forward direction.
                    for (int i = 0; i < tower.StartFire.Length; i++)
                    {
                        var pooll = PathologicalGames.PoolManager.Pools["Arrow"];
                        var objArrow = pooll.Spawn(tower.arrow);
                        objArrow.position = tower.StartFire[i].position;
                        objArrow.forward = tower.Rotate.transform.forward;
                        objArrow.GetComponent<Arrow>().tower = tower;

                        // Flying enemies are aimed at their first child transform, while walking
                        // ones use their root.
                        switch (em.Enemy[tower.indexEnemy].GetComponent<Enemy>().type)
                        {
                            case Enemy.EnemyType.Walk:
                                objArrow.GetComponent<Arrow>().Target = em.Enemy[tower.indexEnemy].transform;
                                objArrow.GetComponent<Arrow>().typeEnemy = Enemy.EnemyType.Walk;
                                break;
                            case Enemy.EnemyType.Fly:
                                objArrow.GetComponent<Arrow>().Target = em.Enemy[tower.indexEnemy].transform.GetChild(0).transform;
                                objArrow.GetComponent<Arrow>().typeEnemy = Enemy.EnemyType.Fly;
                                break;
                        }

                        // Damage is split across the fire points; for example, 30 damage and 3
                        // fire points gives each arrow 10.
                        objArrow.GetComponent<Arrow>().damage = tower.Damage / tower.StartFire.Length;
                    }
                    break;
                case Tower.TowerType.ShootLazer:
                    tower.Lazer.SetActive(true);

                    SoundTower();

                    // The laser is shown before it is placed, and it stays on until AttackEnd
                    // turns it off.
                    switch (em.Enemy[tower.indexEnemy].GetComponent<Enemy>().type)
                    {
                        case Enemy.EnemyType.Walk:
                            tower.Rotate.transform.LookAt(em.Enemy[tower.indexEnemy].transform.position);
                            tower.Lazer.transform.Find("End").transform.position = em.Enemy[tower.indexEnemy].transform.position;
                            tower.Lazer.GetComponent<LineRenderer>().SetPosition(0, tower.Lazer.transform.position);
                            // The beam ends half a unit along the enemy's up axis above the aim
                            // point, and the End child sits on the aim point itself.
                            tower.Lazer.GetComponent<LineRenderer>().SetPosition(1, em.Enemy[tower.indexEnemy].transform.position + em.Enemy[tower.indexEnemy].transform.up * 0.5f);
                            break;
                        case Enemy.EnemyType.Fly:
                            tower.Rotate.transform.LookAt(em.Enemy[tower.indexEnemy].transform.GetChild(0).transform.position);
                            tower.Lazer.transform.Find("End").transform.position = em.Enemy[tower.indexEnemy].transform.GetChild(0).transform.position;
                            tower.Lazer.GetComponent<LineRenderer>().SetPosition(0, tower.Lazer.transform.position);
                            // The offset uses the root's up axis, not the child's.
                            tower.Lazer.GetComponent<LineRenderer>().SetPosition(1, em.Enemy[tower.indexEnemy].transform.GetChild(0).transform.position + em.Enemy[tower.indexEnemy].transform.up * 0.5f);
                            break;
                    }
                    break;
            }
        }
        else
        {
            tower.indexEnemy = -1;
        }

    }

    /// <summary>
    /// Only laser towers need cleanup; shooting towers do nothing here.
    /// </summary>
    public void AttackEnd()
    {

        switch (tower.towerType)
        {
            case Tower.TowerType.Shoot:

                break;
            case Tower.TowerType.ShootLazer:
                tower.Lazer.SetActive(false);
                break;
        }
    }

  /// <summary>
  /// Posts a shot sound for the tower's TowerUpgrade type when sound is on. Types with no case here
  /// play nothing.
  /// </summary>
  public void SoundTower()
    {
        if(Sound.soundChange)
        {
            TowerUpgrade towerUpgrgade = tower.GetComponent<TowerUpgrade>();
            switch (towerUpgrgade.towerType)
            {
                case TowerUpgrade.TowerType.acid:
                    AkSoundEngine.PostEvent("acidShoot", gameObject);
                    break;
                case TowerUpgrade.TowerType.cannon:
                    AkSoundEngine.PostEvent("cannonShoot", gameObject);
                    break;
                case TowerUpgrade.TowerType.crossbow:
                    AkSoundEngine.PostEvent("crossbowShoot", gameObject);
                    break;
                case TowerUpgrade.TowerType.fire:
                    AkSoundEngine.PostEvent("fireShoot", gameObject);
                    break;
                case TowerUpgrade.TowerType.rocket:
                    AkSoundEngine.PostEvent("rocketShoot", gameObject);
                    break;
                case TowerUpgrade.TowerType.laser:
                    AkSoundEngine.PostEvent("laserShoot", gameObject);
                    break;
            }
        }
    }

    /// <summary>
    /// Called from Update, so the attack animation stops on the first frame after the target is
    /// cleared.
    /// </summary>
    public void CheackEnemy()
    {
        if (tower.indexEnemy == -1)
        {
            anim.SetBool("attack", false);
        }
    }
}
