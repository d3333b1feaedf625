/*
 * A pooled UI panel that, on Start, sets up each tower slot i. If SelectedTower.TowersOnWorld[i]
 * is set, only the child named after its nameTower is shown; otherwise only the child named "Lock"
 * is shown. DestroyObj returns the panel to the "UI" pool.
 */
using UnityEngine;
using PathologicalGames;

public class BuildInEmptySpace : MonoBehaviour {
    public GameObject[] Type;
    public GameObject[] Towers;
    SpawnPool shapesPool;

    void Awake()
    {
        ts = FindObjectOfType<SelectedTower>();
    }

    void Start()
    {
        shapesPool = PoolManager.Pools["UI"];
        SaveUITowers(this);
    }

    public void DestroyObj()
    {
        shapesPool.Despawn(this.gameObject.transform);
    }
    SelectedTower ts;
    /// <summary>
    /// The loop runs over Type.Length but indexes Towers and ts.TowersOnWorld with the same i, so
    /// both must be at least that long. Passing true to GetComponentsInChildren includes inactive
    /// children, which lets hidden ones be shown again. Only objects carrying an Empty component
    /// are toggled.
    /// </summary>
    public void SaveUITowers(BuildInEmptySpace ui)
    {
        for (int i = 0; i < ui.Type.Length; i++)
        {
            if (ts.TowersOnWorld[i] != null)
            {
                foreach (Empty item in ui.Towers[i].transform.GetComponentsInChildren(typeof(Empty),true))
                {
                    if (item.gameObject.name == ts.TowersOnWorld[i].nameTower)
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
                foreach (Empty item in ui.Towers[i].transform.GetComponentsInChildren(typeof(Empty), true))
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
    }
}
