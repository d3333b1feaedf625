/*
 * One step of a tower's upgrade chain, kept under an UpgradeOnBox parent and shown by the states
 * Unlocked, CanBuy and bought. A click reads the price from the CanBuy object's PriceUI text and
 * pays it from the "Diamond" value in PlayerPrefs. The step is then marked bought and the next
 * step in upb.upgrades is opened. Finally the tower's upgrade counter on SaveOnLoad.objsave is
 * incremented.
 */
using UnityEngine;

public class BuyUpgrade : MonoBehaviour {
    public GameObject Unlocked;
    public GameObject CanBuy;
    public GameObject bought;
    SaveOnLoad sl;
    UpgradeOnBox upb;
    void Awake()
    {
        sl = FindObjectOfType<SaveOnLoad>();
        upb = transform.parent.transform.GetComponent<UpgradeOnBox>();
    }
    public int price;
    int index = -1;
    public void onClick()
    {
        AkSoundEngine.PostEvent("Click_btn", this.gameObject);
        // The price comes from the displayed text, so the label must hold a plain integer;
        // Convert.ToInt32 throws on non-numeric text.
        price = System.Convert.ToInt32(CanBuy.GetComponentInChildren<PriceUI>().GetComponent<UnityEngine.UI.Text>().text);
        // GetInt returns 0 when the key is missing. With 50 diamonds and a price of 30, 20 is
        // stored.
        int dim = PlayerPrefs.GetInt("Diamond");
        if (price <= dim)
        {
            PlayerPrefs.SetInt("Diamond", dim - price);
            buy();
            switch (upb.towerType)
            {
                case UpgradeOnBox.TowerType.crystal:
                    sl.objsave.crystal += 1;
                    break;
                case UpgradeOnBox.TowerType.laser:
                    sl.objsave.laser += 1;
                    break;
                case UpgradeOnBox.TowerType.hammer:
                    sl.objsave.hammer += 1;
                    break;
                case UpgradeOnBox.TowerType.acid:
                    sl.objsave.acid += 1;
                    break;
                case UpgradeOnBox.TowerType.fire:
                    sl.objsave.fire += 1;
                    break;
                case UpgradeOnBox.TowerType.gatling:
                    sl.objsave.gatling += 1;
                    break;
                case UpgradeOnBox.TowerType.rocket:
                    sl.objsave.rocket += 1;
                    break;
                case UpgradeOnBox.TowerType.crossbow:
                    sl.objsave.crossbow += 1;
                    break;
                case UpgradeOnBox.TowerType.tesla:
                    sl.objsave.tesla += 1;
                    break;
                case UpgradeOnBox.TowerType.cannon:
                    sl.objsave.cannon += 1;
                    break;
                default:
                    break;
            }
        }
    }
    public void buy()
    {
        bought.SetActive(true);
        CanBuy.SetActive(false);
        // The next step is the object after this one in upb.upgrades; the last step has no
        // successor, so nothing further opens.
        index = upb.upgrades.IndexOf(this.gameObject);
        if (index < upb.upgrades.Count - 1)
        {
            // Either state object of the next step may be missing; the null checks skip whichever
            // is absent.
            if (upb.upgrades[index + 1].GetComponent<BuyUpgrade>().CanBuy != null)
            {
                upb.upgrades[index + 1].GetComponent<BuyUpgrade>().CanBuy.SetActive(true);                
            }
            if (upb.upgrades[index + 1].GetComponent<BuyUpgrade>().Unlocked != null)
            {
                upb.upgrades[index + 1].GetComponent<BuyUpgrade>().Unlocked.SetActive(false);
            }
        }
    }
}
