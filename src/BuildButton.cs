/*
 * A shop button that builds one kind of tower on the build spot the player has selected. On Awake
 * it looks up the build price for its towerType in PriceManager and writes it into the sibling
 * "Price" label. Every frame it greys its image while the level's money is below that price. A
 * click that passes both checks takes the money and spawns the tower from the "Tower" pool at the
 * spot's position. The new tower is registered with TowerManager and the spot object is destroyed.
 * Cheak runs in Awake, so the price is known before Start caches the singletons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PathologicalGames;
using System;

public class BuildButton : MonoBehaviour, IPointerClickHandler
{
    private TowerManager tm;
    public int indexTower;
    public GameObject Tower;
    private lvl lvl;
    public int price;
    private TriggerTower tt;
    public Text text;
    public enum TowerType
    {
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
    public TowerType towerType;
    /// <summary>
    /// Grey at 100/255 on each channel, shown while the player cannot afford the tower.
    /// </summary>
    Color colorBlack = new Color(100f / 255f, 100f / 255f, 100f / 255f);

    private SpawnPool shapesPool;

    void Awake()
    {
        text = transform.parent.Find("Price").GetComponentInChildren<Text>();
        Cheak();
    }

    void Start()
    {
        tm = TowerManager.Instance;
        lvl = global::lvl.level;
        tt = TriggerTower.Instance;

        shapesPool = PoolManager.Pools["Tower"];
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Both checks are required: with no spot selected (TriggerCall null) a click does nothing,
        // not even the sound.
        if (lvl.money >= price && tt.TriggerCall != null)
        {
            if (Sound.soundChange)
            {
                AkSoundEngine.PostEvent("build", this.gameObject);
            }
            lvl.money -= price;
            // The tower is taken from the "Tower" pool at the selected spot's position, with no
            // rotation.
            Transform obj = shapesPool.Spawn(Tower, tt.TriggerCall.transform.position, Quaternion.identity);
            Instantiate(tt.ParticleBuild, tt.TriggerCall.transform.position, Quaternion.identity);
            tt.ExitTowerTrigger(tt.inst.gameObject);
            // The tower is added to TowerManager's list; DestroyTower removes it from the same
            // list when it is sold.
            tm.Towers.Add(obj.GetComponent<Tower>());
            // The spot is destroyed last, after its position has been read for the tower and the
            // particle effect.
            Destroy(tt.TriggerCall);
            Achievements.SetBuildTowers();
        }
    }

    void Update()
    {
        if (lvl.money < price)
        {
            GetComponent<Image>().color = colorBlack;
        }
        else
        {
            GetComponent<Image>().color = Color.white;
        }
    }

    /// <summary>
    /// Maps the enum to the matching PriceManager entry's priceBuyGame, so rocket reads
    /// pm.rocket.priceBuyGame. A value outside the ten cases leaves price as set in the inspector,
    /// and the label then shows that value.
    /// </summary>
    void Cheak()
    {
        PriceManager pm = FindObjectOfType<PriceManager>();
        switch (towerType)
        {
            case TowerType.crystal:
                price = pm.crystal.priceBuyGame;
                break;
            case TowerType.laser:
                price = pm.laser.priceBuyGame;
                break;
            case TowerType.hammer:
                price = pm.hammer.priceBuyGame;
                break;
            case TowerType.acid:
                price = pm.acid.priceBuyGame;
                break;
            case TowerType.fire:
                price = pm.fire.priceBuyGame;
                break;
            case TowerType.gatling:
                price = pm.gatling.priceBuyGame;
                break;
            case TowerType.rocket:
                price = pm.rocket.priceBuyGame;
                break;
            case TowerType.crossbow:
                price = pm.crossbow.priceBuyGame;
                break;
            case TowerType.tesla:
                price = pm.tesla.priceBuyGame;
                break;
            case TowerType.cannon:
                price = pm.cannon.priceBuyGame;
                break;
        }
        text.text = Convert.ToString(price);
    }

}
