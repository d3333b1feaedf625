/*
 * CheackUpgrade(n) calls buy on the BuyUpgrade of entries 0 through n inclusive; n = 2 buys three
 * entries. n must be below the list's Count.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class UpgradeOnBox : MonoBehaviour
{
    [Serializable]
    public enum TowerType
    {
        crystal, laser, hammer, acid, fire, gatling, rocket, crossbow, tesla, cannon
    }

    public TowerType towerType;
    public List<GameObject> upgrades;

    public void CheackUpgrade(int n)
    {
        for (int i = 0; i < n + 1; i++)
        {
            upgrades[i].GetComponent<BuyUpgrade>().buy();
        }
    }
}
