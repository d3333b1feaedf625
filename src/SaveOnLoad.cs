/*
 * Saves and loads tower progress as XML in SavedData.xml under the persistent data path. Save
 * gathers each TowerUI's purchase flag and upgrade index, plus the slot and selection state from
 * SelectedTower, into objsave and writes it. Load pushes prices and levels into every TowerUI,
 * then, if the file exists, reads it back. It then copies the upgrade levels into TowerManager,
 * unlocks bought towers and restores the slots. LoadUpgradeInWorld repeats only the TowerManager
 * copy, for use after the game starts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

public class SaveOnLoad : MonoBehaviour
{
    /// <summary>
    /// Serialized form of the save: one upgrade index per tower type, the purchase flags by tower
    /// position, the slot bytes and the selected tower names.
    /// </summary>
    [System.Serializable]
    public class objSave
    {
        public int crystal;
        public int laser;
        public int hammer;
        public int acid;
        public int fire;
        public int gatling;
        public int rocket;
        public int crossbow;
        public int tesla;
        public int cannon;

        public byte[] BuySlots;
        public bool[] BuyTowers;
        /// <summary>
        /// The default four-entry array is replaced by SelectedTower's names on every Save.
        /// </summary>
        public string[] SelectedTower = new string[4];
    }

    public objSave objsave;

    /// <summary>
    /// Purchase flags are stored by position in this array, so its order at Save must match its
    /// order at Load.
    /// </summary>
    public TowerUI[] towers;

    public static SaveOnLoad SaveAndLoad
    {
        get; private set;
    }

    private void Awake()
    {
        SaveAndLoad = this;
    }

    void Start()
    {
    }

    public void Save()
    {
        // The array is rebuilt each time, so its length always equals the current tower count.
        objsave.BuyTowers = new bool[towers.Length];
        for (int i = 0; i < towers.Length; i++)
        {
            objsave.BuyTowers[i] = towers[i].ReturnBuy();
            // Towers whose nameTower matches no case leave their upgrade field unchanged.
            towerslvlSave(towers[i]);
        }
        objsave.BuySlots = SelectedTower.Instance.OnBoxAt();
        objsave.SelectedTower = SelectedTower.Instance.nameTowers();
        objSave data = objsave;
        XmlSerializer SerializerXML = new XmlSerializer(typeof(objSave));
        // FileMode.Create overwrites any earlier save in full.
        using (FileStream fs = new FileStream(Application.persistentDataPath + "/SavedData.xml", FileMode.Create, FileAccess.Write))
        {
            SerializerXML.Serialize(fs, data);
        }
        Debug.Log(Application.persistentDataPath + "/SavedData.xml");
    }

    public void Load()
    {
        // With an empty inspector array, towers are found in the scene instead.
        if (towers.Length == 0)
        {
            towers = FindObjectsOfType<TowerUI>();
        }
        // This first pass runs even with no save file, using objsave's current values, so every
        // tower still gets its prices.
        foreach (var item in towers)
        {
            toversLvlLoad(item);
        }
        if (File.Exists(Application.persistentDataPath + "/SavedData.xml"))
        {
            XmlSerializer DerializerXML = new XmlSerializer(typeof(objSave));
            // The deserialized object replaces objsave entirely.
            objSave d = new objSave();
            using (FileStream fs = new FileStream(Application.persistentDataPath + "/SavedData.xml", FileMode.Open, FileAccess.Read))
            {
                 d = DerializerXML.Deserialize(fs) as objSave;
            }
            objsave = d;

            // These upgrade levels match what LoadUpgradeInWorld sets.
            TowerManager.Instance.upgradeMaxTower.acid = objsave.acid;
            TowerManager.Instance.upgradeMaxTower.crystal = objsave.crystal;
            TowerManager.Instance.upgradeMaxTower.laser = objsave.laser;
            TowerManager.Instance.upgradeMaxTower.hammer = objsave.hammer;
            TowerManager.Instance.upgradeMaxTower.fire = objsave.fire;
            TowerManager.Instance.upgradeMaxTower.gatling = objsave.gatling;
            TowerManager.Instance.upgradeMaxTower.rocket = objsave.rocket;
            TowerManager.Instance.upgradeMaxTower.crossbow = objsave.crossbow;
            TowerManager.Instance.upgradeMaxTower.tesla = objsave.tesla;
            TowerManager.Instance.upgradeMaxTower.cannon = objsave.cannon;

            // i walks BuyTowers in step with towers; a tower past the end of a shorter saved array
            // stays locked.
            int i = 0;
            foreach (var item in towers)
            {
                // Runs a second time, now with the loaded levels, so the display matches the file.
                toversLvlLoad(item);
                if (i < objsave.BuyTowers.Length && objsave.BuyTowers[i])
                {
                    item.LoadUnblock();
                }
                i++;

            }
            SelectedTower.Instance.LoadOnBox(objsave.BuySlots);
            SelectedTower.Instance.LoadTowersOnWorld(objsave.SelectedTower);
        }
    }

    /// <summary>
    /// Copies one tower's upgrade index into the matching objsave field. The tower named Launcher
    /// is stored in the rocket field.
    /// </summary>
    void towerslvlSave(TowerUI tower)
    {
        switch (tower.nameTower)
        {
            case "Hammer":
                objsave.hammer = tower.IndexUpgrade();
                break;
            case "Cannon":
                objsave.cannon = tower.IndexUpgrade();
                break;
            case "Crystal":
                objsave.crystal = tower.IndexUpgrade();
                break;
            case "Tesla":
                objsave.tesla = tower.IndexUpgrade();
                break;
            case "Fire":
                objsave.fire = tower.IndexUpgrade();
                break;
            case "Acid":
                objsave.acid = tower.IndexUpgrade();
                break;
            case "Crossbow":
                objsave.crossbow = tower.IndexUpgrade();
                break;
            case "Laser":
                objsave.laser = tower.IndexUpgrade();
                break;
            case "Gatling":
                objsave.gatling = tower.IndexUpgrade();
                break;
            case "Launcher":
                objsave.rocket = tower.IndexUpgrade();
                break;
        }
    }

    /// <summary>
    /// Gives one tower its saved upgrade index, the upgrade-unlock price array and the unlock price
    /// for its type. Launcher reads rocket values, and names that match no case are left untouched.
    /// </summary>
    void toversLvlLoad(TowerUI tower)
    {
        switch (tower.nameTower)
        {
            case "Hammer":
                tower.LoadTowerInfo(objsave.hammer, PriceManager.priceManager.hammer.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.hammer.priceUnlock);
                break;
            case "Cannon":
                tower.LoadTowerInfo(objsave.cannon, PriceManager.priceManager.cannon.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.cannon.priceUnlock);
                break;
            case "Crystal":
                tower.LoadTowerInfo(objsave.crystal, PriceManager.priceManager.crystal.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.crystal.priceUnlock);
                break;
            case "Tesla":
                tower.LoadTowerInfo(objsave.tesla, PriceManager.priceManager.tesla.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.tesla.priceUnlock);
                break;
            case "Fire":
                tower.LoadTowerInfo(objsave.fire, PriceManager.priceManager.fire.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.fire.priceUnlock);
                break;
            case "Acid":
                tower.LoadTowerInfo(objsave.acid, PriceManager.priceManager.acid.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.acid.priceUnlock);
                break;
            case "Crossbow":
                tower.LoadTowerInfo(objsave.crossbow, PriceManager.priceManager.crossbow.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.crossbow.priceUnlock);
                break;
            case "Laser":
                tower.LoadTowerInfo(objsave.laser, PriceManager.priceManager.laser.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.laser.priceUnlock);
                break;
            case "Gatling":
                tower.LoadTowerInfo(objsave.gatling, PriceManager.priceManager.gatling.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.gatling.priceUnlock);
                break;
            case "Launcher":
                tower.LoadTowerInfo(objsave.rocket, PriceManager.priceManager.rocket.priceUpgradeUnlock);
                tower.LoadPrice(PriceManager.priceManager.rocket.priceUnlock);
                break;
        }
    }

    /// <summary>
    /// Copies the upgrade indices in objsave into TowerManager.upgradeMaxTower, in the same way as
    /// the block inside Load.
    /// </summary>
    public void LoadUpgradeInWorld()
    {
            TowerManager.Instance.upgradeMaxTower.acid = objsave.acid;
            TowerManager.Instance.upgradeMaxTower.crystal = objsave.crystal;
            TowerManager.Instance.upgradeMaxTower.laser = objsave.laser;
            TowerManager.Instance.upgradeMaxTower.hammer = objsave.hammer;
            TowerManager.Instance.upgradeMaxTower.fire = objsave.fire;
            TowerManager.Instance.upgradeMaxTower.gatling = objsave.gatling;
            TowerManager.Instance.upgradeMaxTower.rocket = objsave.rocket;
            TowerManager.Instance.upgradeMaxTower.crossbow = objsave.crossbow;
            TowerManager.Instance.upgradeMaxTower.tesla = objsave.tesla;
            TowerManager.Instance.upgradeMaxTower.cannon = objsave.cannon;
    }
}
