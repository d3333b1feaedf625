/*
 * Moves tower objects between four slots and their own parents, and writes each change into the
 * SelectedTower names of the scene's SaveOnLoad. Select places an object in the first free slot
 * whose OnBoxTower allows it, or sends it back out of its slot. LoadSelect places one into a given
 * slot. The movement itself is handed to ChoiceTower by setting newparent and fly.
 */
using UnityEngine;

public class TowersSlelect : MonoBehaviour
{
    SaveOnLoad sl;

    public Transform Empty;
    public GameObject[] TowersOnWorld = new GameObject[4];
    public OnBoxTower[] OnBox = new OnBoxTower[4];

    private void Awake()
    {
        sl = FindObjectOfType<SaveOnLoad>();
    }

    /// <summary>
    /// OnChoice false means place: if no slot is both free and allowed, nothing changes. OnChoice
    /// true means remove: an object found in no slot is left as it is.
    /// </summary>
    public void Select(GameObject obj, bool OnChoice)
    {
        if (!OnChoice)
        {
            for (int i = 0; i < TowersOnWorld.Length; i++)
            {
                if (TowersOnWorld[i] == null && OnBox[i].mayChoise)
                {
                    TowersOnWorld[i] = obj;
                    obj.transform.SetParent(Empty);
                    obj.GetComponent<ChoiceTower>().newparent = OnBox[i].transform;
                    obj.GetComponent<ChoiceTower>().fly = true;
                    // The saved name uses the same slot index as TowersOnWorld, so SelectedTower
                    // needs at least as many entries.
                    sl.objsave.SelectedTower[i] = obj.GetComponent<ChoiceTower>().nameTower;
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < TowersOnWorld.Length; i ++)
            {
                if (TowersOnWorld[i] == obj)
                {
                    TowersOnWorld[i] = null;
                    obj.transform.SetParent(Empty);
                    obj.GetComponent<ChoiceTower>().newparent = obj.GetComponent<ChoiceTower>().parent.transform;
                    obj.GetComponent<ChoiceTower>().fly = true;
                    // An empty string marks the slot as free in the saved names.
                    sl.objsave.SelectedTower[i] = string.Empty; 
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills slot i without checking mayChoise or whether the slot is taken. i must lie within
    /// TowersOnWorld, OnBox and the saved names.
    /// </summary>
    public void LoadSelect(GameObject obj, int i)
    {
        TowersOnWorld[i] = obj;
        obj.transform.SetParent(Empty);
        obj.GetComponent<ChoiceTower>().newparent = OnBox[i].transform;
        obj.GetComponent<ChoiceTower>().fly = true;
        sl.objsave.SelectedTower[i] = obj.GetComponent<ChoiceTower>().nameTower;
    }
}
