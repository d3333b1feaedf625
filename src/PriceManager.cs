/*
 * Holds the inspector-set prices for each tower type and exposes the last-awakened instance
 * through a static property.
 */
using UnityEngine;

public class PriceManager : MonoBehaviour
{
    public static PriceManager priceManager
    {
        get; private set;
    }

    /// <summary>
    /// One tower's costs: a purchase price, an unlock price and per-level upgrade price arrays.
    /// </summary>
    [System.Serializable]
    public class price
    {
        public int priceBuyGame;
        public int priceUnlock;
        public int[] priceUpgrade;
        public int[] priceUpgradeUnlock;
    }

    public price crystal;
    public price laser;
    public price hammer;
    public price acid;
    public price fire;
    public price gatling;
    public price rocket;
    public price crossbow;
    public price tesla;
    public price cannon;

    private void Awake()
    {
        // Set in Awake so that Start methods elsewhere can read prices.
        priceManager = this;
    }
}
