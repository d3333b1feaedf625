// The host's table of the ten tower kinds: the price field's name, the name the scripts use, and
// the prices the scenes' PriceManager holds.
using UnityEngine;

namespace Example
{
    static class Catalog
    {
        public static readonly (string kind, string name, int buy, int unlock)[] Towers =
        {
            ("crossbow", "Crossbow", 70, 20), ("cannon", "Cannon", 100, 30), ("crystal", "Crystal", 110, 40),
            ("laser", "Laser", 120, 50), ("hammer", "Hammer", 90, 40), ("acid", "Acid", 80, 30),
            ("fire", "Fire", 90, 30), ("gatling", "Gatling", 130, 60), ("rocket", "Launcher", 140, 70),
            ("tesla", "Tesla", 150, 80),
        };

        /// <summary>Upgrades of a tower in battle and of its level in the loadout go up to 3.</summary>
        public const int MaxLevel = 3;

        public static void Prices()
        {
            PriceManager pm = Build.Go("PriceManager", null).Add<PriceManager>();
            foreach (var t in Towers)
                typeof(PriceManager).GetField(t.kind).SetValue(pm, new PriceManager.price
                {
                    priceBuyGame = t.buy,
                    priceUnlock = t.unlock,
                    priceUpgrade = new[] { t.buy, t.buy * 3 / 2, t.buy * 2, 0 },
                    priceUpgradeUnlock = new[] { t.unlock + 10, t.unlock + 20, t.unlock + 40, 0 },
                });
        }
    }
}
