/*
 * Holds a tower's upgrade state and, at Start, looks up the maximum level for its kind in
 * TowerManager's table, clearing MayUp when the current level already equals that maximum. It
 * relies on TowerManager.Instance having been set in that manager's Awake before this Start runs.
 */
using UnityEngine;

public class TowerUpgrade : MonoBehaviour
{
    [System.Serializable]
    public class Upgrade
    {
        public GameObject ViewTower;
    }
    [System.Serializable]
    public enum TowerType {
        crystal,
        laser,
        hammer,
        acid,
        fire,
        gatling,
        rocket,
        crossbow,
        tesla,
        cannon
    }
    public Upgrade upgrades;
    /// <summary>
    /// Current level; TowerManager uses it to pick the level sprite.
    /// </summary>
    public int upgradeNumber;
    /// <summary>
    /// Menu prefab that TowerManager spawns when this tower is clicked.
    /// </summary>
    public GameObject UpgradeUI;
    int upgradeMax;
    public bool MayUp = true;
    /// <summary>
    /// Also picks the sound events in Tower.SoundTower and turns on tesla chaining in Tower.Fire.
    /// </summary>
    public TowerType towerType;
    public int countUpgrade;
    private void Start()
    {
        switch (towerType)
        {
            case TowerType.crystal:upgradeMax = TowerManager.Instance.upgradeMaxTower.crystal;
                break;
            case TowerType.laser:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.laser;
                break;
            case TowerType.hammer:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.hammer;
                break;
            case TowerType.acid:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.acid;
                break;
            case TowerType.fire:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.fire;
                break;
            case TowerType.gatling:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.gatling;
                break;
            case TowerType.rocket:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.rocket;
                break;
            case TowerType.crossbow:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.crossbow;
                break;
            case TowerType.tesla:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.tesla;
                break;
            case TowerType.cannon:
                upgradeMax = TowerManager.Instance.upgradeMaxTower.cannon;
                break;
        }
        
        // Checks equality only: with a maximum of 3, level 3 clears MayUp, while a level above the
        // maximum leaves it true.
        if (upgradeMax == upgradeNumber)
        {
            MayUp = false;
        }
    
       
    }

}
