/*
 * Fills a UI Text once at startup with a single price from the scene's PriceManager. In the
 * inspector, towerType picks the tower, type picks whether the upgrade price or the upgrade-unlock
 * price is read, and index picks the entry in that array. The label is written only in Start, so
 * later changes to PriceManager values are not shown until the object starts again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PriceUI : MonoBehaviour {

    /// <summary>
    /// The ten members map one to one onto the PriceManager fields of the same name that Start
    /// reads. A new member needs a matching case in both inner switches; without one, the Text
    /// keeps whatever value it was given in the scene.
    /// </summary>
    public enum TowerType
    {
        crystal, laser, hammer, acid, fire, gatling, rocket, crossbow, tesla, cannon
    }

    /// <summary>
    /// Chooses which array is read: priceUpgrade or priceUpgradeUnlock.
    /// </summary>
    public enum Type
    {
        priceUpgrade, priceUpgradeUnlock
    }

    public TowerType towerType;
    public Type type;
    /// <summary>
    /// Zero-based position in the chosen array. It must be below that array's length, because Start
    /// indexes it directly and an out-of-range value throws there, leaving the label unchanged.
    /// </summary>
    public int index;
     
	/// <summary>
	/// Needs a Text on the same object and a PriceManager in the scene. FindObjectOfType returns
	/// null when there is none, and the first field access on it then throws.
	/// </summary>
	void Start ()
    {
        Text txt = GetComponent<Text>();
        PriceManager pm = FindObjectOfType<PriceManager>();

        // The outer switch picks the array kind and the inner switch picks the tower, so each pair
        // gives exactly one assignment. For example, type priceUpgradeUnlock, towerType fire and
        // index 1 show fire.priceUpgradeUnlock[1] from the PriceManager.
        switch(type)
        {
            // Upgrade branch: reads the priceUpgrade array of the chosen tower's PriceManager
            // entry.
            case Type.priceUpgrade:
                {
                    switch(towerType)
                    {
                        case TowerType.crystal:
                            {
                                txt.text = Convert.ToString(pm.crystal.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.laser:
                            {
                                txt.text = Convert.ToString(pm.laser.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.hammer:
                            {
                                txt.text = Convert.ToString(pm.hammer.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.acid:
                            {
                                txt.text = Convert.ToString(pm.acid.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.fire:
                            {
                                txt.text = Convert.ToString(pm.fire.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.gatling:
                            {
                                txt.text = Convert.ToString(pm.gatling.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.rocket:
                            {
                                txt.text = Convert.ToString(pm.rocket.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.crossbow:
                            {
                                txt.text = Convert.ToString(pm.crossbow.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.tesla:
                            {
                                txt.text = Convert.ToString(pm.tesla.priceUpgrade[index]);
                                break;
                            }
                        case TowerType.cannon:
                            {
                                txt.text = Convert.ToString(pm.cannon.priceUpgrade[index]);
                                break;
                            }
                    }
                    // C# does not let one case fall into the next, so each outer case ends with
                    // its own break after the inner switch is done.
                    break;
                }
            // This branch mirrors the upgrade branch case for case and reads priceUpgradeUnlock
            // instead. The two tower lists have to stay in step when a tower kind is added or
            // renamed.
            case Type.priceUpgradeUnlock:
                {
                    switch (towerType)
                    {
                        case TowerType.crystal:
                            {
                                txt.text = Convert.ToString(pm.crystal.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.laser:
                            {
                                txt.text = Convert.ToString(pm.laser.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.hammer:
                            {
                                txt.text = Convert.ToString(pm.hammer.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.acid:
                            {
                                txt.text = Convert.ToString(pm.acid.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.fire:
                            {
                                txt.text = Convert.ToString(pm.fire.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.gatling:
                            {
                                txt.text = Convert.ToString(pm.gatling.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.rocket:
                            {
                                txt.text = Convert.ToString(pm.rocket.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.crossbow:
                            {
                                txt.text = Convert.ToString(pm.crossbow.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.tesla:
                            {
                                txt.text = Convert.ToString(pm.tesla.priceUpgradeUnlock[index]);
                                break;
                            }
                        case TowerType.cannon:
                            {
                                txt.text = Convert.ToString(pm.cannon.priceUpgradeUnlock[index]);
                                break;
                            }
                    }
                    // Closes the unlock branch. A type outside the two enum members would match
                    // neither case and leave the text untouched.
                    break;
                }
        }
        
    }
}
