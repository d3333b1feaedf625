/*
 * Drives the upgrade button for the tower held in TowerManager.objUpgrade. Cheak looks up the
 * price of that tower's next level and writes it to both labels. Update switches between the
 * can-upgrade and cannot-upgrade visuals based on money and MayUp. OnPointerUp pays, spawns the
 * next model from the "Tower" pool, carries the stats over, swaps it into TowerManager.Towers and
 * despawns the old tower. Cheak runs in both OnEnable and Start, because the first OnEnable comes
 * before Start sets the manager references and returns early.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

[RequireComponent(typeof(Image))]
public class UpgradeBtn : MonoBehaviour, IPointerUpHandler
{
    TowerManager tm;
    lvl lvl;

    /// <summary>
    /// Set by Cheak from PriceManager; the inspector value is used only until Cheak first succeeds.
    /// </summary>
    public int price;
    public TowerType towerType;

    public enum TowerType
    {
        crystal, laser, hammer, acid, fire, gatling, rocket, crossbow, tesla, cannon
    }

    TriggerTower tt;

    public GameObject CanUpgrade;
    public GameObject CantUpgrade;
    /// <summary>
    /// Sprite shown on the cannot-upgrade icon once MayUp is false.
    /// </summary>
    public Sprite MaxUpgarde;

    public Text[] texts = new Text[2];
    TowerUpgrade tu;
    Tower t;

    int index;

    Image icon;

    /// <summary>
    /// Time.time at the last OnEnable; OnPointerUp compares against it.
    /// </summary>
    float openTime;

    /// <summary>
    /// Grey tint for the icon whenever the upgrade cannot be bought.
    /// </summary>
    Color colorBlock = new Color(0.4f, 0.4f, 0.4f);

    PathologicalGames.SpawnPool shapesPool;
    Sprite CantUpgradeSprite;
    Image CantUpgradeImage;

    void Awake()
    {
        // Needs the first child to carry an Image, which is tinted in Update.
        icon = transform.GetChild(0).GetComponent<Image>();
    }

    void OnEnable()
    {
        Cheak();
        openTime = Time.time;
    }

    void Start ()
    {
        tm = TowerManager.Instance;
        lvl = lvl.level;
        tt = TriggerTower.Instance;

        shapesPool = PathologicalGames.PoolManager.Pools["Tower"];

        Cheak();

        // Saves the sprite of CantUpgrade's first child so Update can put it back after MaxUpgarde
        // was shown. CantUpgrade needs a child named "Icon".
        CantUpgradeSprite = CantUpgrade.transform.GetChild(0).GetComponent<Image>().sprite;
        CantUpgradeImage = CantUpgrade.transform.Find("Icon").GetComponent<Image>();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // Pointer releases less than 0.25 seconds after the button was enabled are ignored.
        if (Time.time - openTime < 0.25f) { return; }

        tu = tm.objUpgrade.GetComponent<TowerUpgrade>();
        t = tu.GetComponent<Tower>();

        // Both conditions must hold; otherwise no money is spent and nothing changes.
        if (lvl.money >= price && tu.MayUp)
        {
            if (Sound.soundChange) { AkSoundEngine.PostEvent("build", gameObject); }

            Vector3 resetPos = Vector3.zero;

            lvl.money -= price;
            // The new model spawns at the old tower's position. The old tower is still live here,
            // because its stats are copied and it is swapped out of the list before Despawn.
            Transform newTower = shapesPool.Spawn(tu.upgrades.ViewTower.transform, tm.objUpgrade.transform.position, Quaternion.identity);

            // The new tower's upgradeNumber is one above the old one's, so the next Cheak reads
            // the following price entry.
            UpgradeNextTower(t, newTower.GetComponent<Tower>(), tu.countUpgrade);
            newTower.GetComponent<TowerUpgrade>().upgradeNumber = tu.upgradeNumber + 1;

            AddNewTower(tm.objUpgrade, newTower.gameObject);

            shapesPool.Despawn(tm.objUpgrade.transform);
            
            resetPos = tm.objUpgrade.transform.position;
            Instantiate(tm.ParticleUpgrade, resetPos, tm.ParticleUpgrade.transform.rotation);

            // Runs after the swap, so the menu is cleared once the new tower exists.
            tm.DestAllUI();

            Achievements.SetCountUpgrade();
        }
    }

    /// <summary>
    /// Replaces the old Tower in the list with the new one. If the old one was not listed, the new
    /// one is still added at the end.
    /// </summary>
    void AddNewTower(GameObject last, GameObject next)
    {
        if (tm.Towers.Contains(last.GetComponent<Tower>()))
        {
            tm.Towers.Remove(last.GetComponent<Tower>());
        }

        tm.Towers.Add(next.GetComponent<Tower>());
    }

    /// <summary>
    /// The per-level step is fixed on the first upgrade: one and a half times each stat, divided by
    /// count. saveDefolt stops it from being computed again. For example, Damage 10 and count 3
    /// give a step of 5, so the next tower gets 15 and the one after gets 20. For a Hammer, maxDist
    /// is not carried over, so the new tower keeps the range of its pool model.
    /// </summary>
    void UpgradeNextTower(Tower last, Tower next, int count)
    {
        if (!last.defolt.saveDefolt)
        {
            last.defolt.damageDefolt = (last.Damage + (last.Damage * 0.5f)) / count;
            last.defolt.distDefolt = (last.maxDist + (last.maxDist * 0.5f)) / count;
            last.defolt.rateFireDefolt = (last.rateFire + (last.rateFire * 0.5f)) / count;
            last.defolt.saveDefolt = true;
        }


        next.Damage = last.Damage + (int)last.defolt.damageDefolt;
        if (last.towerType != Tower.TowerType.Hammer) { next.maxDist = last.maxDist + last.defolt.distDefolt; }
        next.rateFire = last.rateFire + last.defolt.rateFireDefolt;

        // Handing the stored steps on keeps saveDefolt set, so later upgrades reuse the same
        // steps.
        next.defolt = last.defolt;
    }
    void Update()
    {
        // Skips until Cheak or a click has set the references.
        if (tm != null && tu != null && CantUpgrade != null && CanUpgrade != null && icon != null)
        {
            if (tu.MayUp)
            {
                if (lvl.money < price)
                {
                    CantUpgrade.SetActive(true);
                    CanUpgrade.SetActive(false);
                    icon.color = colorBlock;
                    if (CantUpgradeImage != null) {CantUpgradeImage.sprite = CantUpgradeSprite;}
                }
                else
                {
                    CantUpgrade.SetActive(false);
                    CanUpgrade.SetActive(true);
                    icon.color = Color.white;
                }
            }
            else
            {
                CantUpgrade.SetActive(true);
                CanUpgrade.SetActive(false);
                icon.color = colorBlock;
                // At the last level, the icon shows MaxUpgarde. When money is short, it gets back
                // the sprite saved in Start.
                if (CantUpgradeImage != null) { CantUpgradeImage.sprite = MaxUpgarde; }
            }
        }
    }

    void Cheak()
    {
        // Returns early until Start has set the TowerManager reference and a tower is chosen for
        // upgrade.
        if(tm==null || tm.objUpgrade == null)
        {
            return;
        }

        PriceManager pm = PriceManager.priceManager;

        tu = tm.objUpgrade.GetComponent<TowerUpgrade>();
        t = tu.GetComponent<Tower>();

        // upgradeNumber indexes priceUpgrade directly, so each array needs an entry for every
        // level the tower can reach. Level 0 reads the first price.
        index = tu.upgradeNumber;

        switch (towerType)
        {
            case TowerType.crystal:
                {
                    price = pm.crystal.priceUpgrade[index];
                    break;
                }
            case TowerType.laser:
                {
                    price = pm.laser.priceUpgrade[index];
                    break;
                }
            case TowerType.hammer:
                {
                    price = pm.hammer.priceUpgrade[index];
                    break;
                }
            case TowerType.acid:
                {
                    price = pm.acid.priceUpgrade[index];
                    break;
                }
            case TowerType.fire:
                {
                    price = pm.fire.priceUpgrade[index];
                    break;
                }
            case TowerType.gatling:
                {
                    price = pm.gatling.priceUpgrade[index];
                    break;
                }
            case TowerType.rocket:
                {
                    price = pm.rocket.priceUpgrade[index];
                    break;
                }
            case TowerType.crossbow:
                {
                    price = pm.crossbow.priceUpgrade[index];
                    break;
                }
            case TowerType.tesla:
                {
                    price = pm.tesla.priceUpgrade[index];
                    break;
                }
            case TowerType.cannon:
                {
                    price = pm.cannon.priceUpgrade[index];
                    break;
                }
        }

        // Both labels show the same price, so texts needs two entries.
        for (int i = 0; i < 2; i++)
        {
            texts[i].text = Convert.ToString(price);
        }
    }
}
