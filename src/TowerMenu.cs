/*
 * Each time the menu is enabled, it waits 0.2 seconds and sets the DestroyTower price on Sale to
 * 30 percent of the UpgradeBtn price, dropping the fraction. For example, 250 gives 75.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class TowerMenu : MonoBehaviour
{
    public GameObject upgrade_btn;
    public GameObject Sale;

    private void OnEnable()
    {
        StartCoroutine(PriceUpdate());
    }

    IEnumerator PriceUpdate()
    {
        yield return new WaitForSeconds(0.2f);
        Sale.GetComponent<DestroyTower>().price = (int)( (upgrade_btn.GetComponent<UpgradeBtn>().price / 100f) * 30f);
        Sale.GetComponent<DestroyTower>().priceText.text = Convert.ToString(Sale.GetComponent<DestroyTower>().price);
    }
}
