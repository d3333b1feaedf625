/*
 * Holds the level paused until the player starts it. Awake stops time, and Start loads the save.
 * Update highlights the start control while any tower is placed. OnClick saves, unpauses and sets
 * each build slot's visible model.
 */
using UnityEngine;

public class StartGame : MonoBehaviour
{
    BuildInEmptySpace ui;
    public GameObject Shining;
    void Awake()
    {
        // Freezes time before any Start runs, so nothing moves during setup.
        Time.timeScale = 0;
    }

    void Start()
    {
        ui = TriggerTower.Instance.ConvasTower.GetComponent<BuildInEmptySpace>();
        SaveOnLoad.SaveAndLoad.Load();
    }

    void Update()
    {
        // The number of non-null placed towers is counted again every frame.
        var cheacker = 0;
        foreach (var item in SelectedTower.Instance.TowersOnWorld)
        {
            if (item != null)
                cheacker+=1;
        }

        if (cheacker != 0)
        {
            Shining.SetActive(true);
            // The control only takes clicks while at least one tower is placed.
            GetComponent<NonDrawingGraphic>().raycastTarget = true;
        }
        else
        {
            Shining.SetActive(false);
            GetComponent<NonDrawingGraphic>().raycastTarget = false;
        }
    }

    public void OnClick()
    {
        // The game starts only if slot 0 holds a tower.
        if (SelectedTower.Instance.TowersOnWorld[0] != null)
        {
            GameObject d = GameObject.FindGameObjectWithTag("Darcker");
            d.SetActive(false);

            // Saves before unpausing so the current selection is written first.
            SaveOnLoad.SaveAndLoad.Save();

            Time.timeScale = 1;

            // Slot i of TowersOnWorld and ui.Towers is read for every entry of ui.Type, so both
            // must be at least that long.
            for (int i = 0; i < ui.Type.Length; i++)
            {
                if (SelectedTower.Instance.TowersOnWorld[i] != null)
                {
                    // The inactive children are included. The child whose name matches the tower
                    // is shown, and the rest are hidden.
                    foreach (var item in ui.Towers[i].transform.GetComponentsInChildren(typeof(Empty),true))
                    {
                        if (item.gameObject.name == SelectedTower.Instance.TowersOnWorld[i].nameTower)
                        {
                            item.gameObject.SetActive(true);
                        }
                        else
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // An empty slot shows only its child named Lock.
                    foreach (var item in ui.Towers[i].transform.GetComponentsInChildren(typeof(Empty),true))
                    {
                        if (item.gameObject.name == "Lock")
                        {
                            item.gameObject.SetActive(true);
                        }
                        else
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
            }
             // Runs last to push the saved upgrade levels into TowerManager.
             SaveOnLoad.SaveAndLoad.LoadUpgradeInWorld();
        }

     
    }

}
