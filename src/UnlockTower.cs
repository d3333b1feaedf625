/*
 * Shows the unlock price for the tower named by nameTower. On click, it spends that many diamonds
 * from PlayerPrefs to activate the sibling named "Unlock". The price is read from PriceManager
 * once in Start and later parsed back from the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UnlockTower : MonoBehaviour {

    public int index;
    public string nameTower;
    Text price;
    GameObject Unlocked;

    SaveOnLoad sl;

    /// <summary>
    /// Needs a parent with a child named "Unlock" and a Text among this object's children. Find
    /// returns null otherwise, and reading .gameObject from it throws.
    /// </summary>
    void Awake()
    {
        Unlocked = transform.parent.Find("Unlock").gameObject;
        price = GetComponentInChildren<Text>();
        sl = FindObjectOfType<SaveOnLoad>();
        
    }

    void Start ()
    {
        PriceManager pm = FindObjectOfType<PriceManager>();

        // Names are matched exactly, including case. "Launcher" reads the rocket prices, and any
        // other name leaves the label as set in the scene.
        switch (nameTower)
        {
            case "Hammer":
                {
                    price.text = Convert.ToString(pm.hammer.priceUnlock);
                    break;
                }
            case "Cannon":
                {
                    price.text = Convert.ToString(pm.cannon.priceUnlock);
                    break;
                }
            case "Crystal":
                {
                    price.text = Convert.ToString(pm.crystal.priceUnlock);
                    break;
                }
            case "Tesla":
                {
                    price.text = Convert.ToString(pm.tesla.priceUnlock);
                    break;
                }
            case "Fire":
                {
                    price.text = Convert.ToString(pm.fire.priceUnlock);
                    break;
                }
            case "Acid":
                {
                    price.text = Convert.ToString(pm.acid.priceUnlock);
                    break;
                }
            case "Crossbow":
                {
                    price.text = Convert.ToString(pm.crossbow.priceUnlock);
                    break;
                }
            case "Laser":
                {
                    price.text = Convert.ToString(pm.laser.priceUnlock);
                    break;
                }
            case "Gatling":
                {
                    price.text = Convert.ToString(pm.gatling.priceUnlock);
                    break;
                }
            case "Launcher":
                {
                    price.text = Convert.ToString(pm.rocket.priceUnlock);
                    break;
                }
        }
    }

    public void OnClick()
    {
        int diamond = PlayerPrefs.GetInt("Diamond"); 
        // The label must hold a plain integer, because Convert.ToInt32 throws on anything else.
        // For example, 120 diamonds and a label of 100 activate the object and leave 20.
        if (Convert.ToInt32(price.text) <= diamond)
        {
            Unlocked.SetActive(true);

            diamond -= Convert.ToInt32(price.text);
            PlayerPrefs.SetInt("Diamond", diamond);
        }
    }
}
