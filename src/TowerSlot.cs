/*
 * Unlocked shows the Unlock object and, when it carries an OnBoxTower, sets that component's
 * mayChoise to true.
 */
using UnityEngine;

public class TowerSlot : MonoBehaviour
{
    public GameObject Unlock;

    public void Unlocked()
    {
        Unlock.SetActive(true);
        if(Unlock.GetComponent<OnBoxTower>())
        {
            Unlock.GetComponent<OnBoxTower>().mayChoise = true;
        }
    }
}
