/*
 * Sells the tower whose upgrade UI TowerManager has open. The tower is removed from tm.Towers and
 * returned to the "Tower" pool, and price is refunded. A new build spot (tm.TriggerTower) and a
 * build particle are placed at its position, and all tower UI is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class DestroyTower : MonoBehaviour {
    lvl lvl;
    public int price;
    public Text priceText;
    TowerManager tm;
    TriggerTower tt;
    TowerUpgrade tu;
    Tower t;
    SpawnPool shapesPool;
    float openTime;

    // Use this for initialization
    void Start()
    {
        tm = TowerManager.Instance;
        lvl = global::lvl.level;
        tt = TriggerTower.Instance;
        shapesPool = PoolManager.Pools["Tower"];
    }
    void OnEnable()
    {
        // Reset on every enable, so clicks within 0.25 s of the panel appearing are ignored:
        // enabled at 10.0 s, a click at 10.2 s does nothing.
        openTime = Time.time;        
    }
    public void Destroy()
    {
        if (Time.time - openTime < 0.25f)
        {
            return;
        }
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("DestroyTower", this.gameObject);
        }
        // The Tower is taken from the same object as the TowerUpgrade component, which is
        // tm.objUpgrade.
        tu = tm.objUpgrade.GetComponent<TowerUpgrade>();
        t = tu.GetComponent<Tower>();
        tm.Towers.Remove(t);
        shapesPool.Despawn(t.transform);
        lvl.money += price;
        Instantiate(tm.TriggerTower, tm.objUpgrade.transform.position, Quaternion.identity);
        Instantiate(tt.ParticleBuild, tm.objUpgrade.transform.position, Quaternion.identity);
        tm.DestAllUI();
        Achievements.SetSellTowers();
    }
}
