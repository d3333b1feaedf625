/*
 * Drives one tower's shop card, with diamonds held in PlayerPrefs under "Diamond". The locked
 * state takes one payment to unlock, and the unlocked state buys upgrade levels from a per-level
 * price array. Running short opens an ad-offer panel, and the info popup shows prices. Awake hands
 * each nested helper a back-reference to this object and finds the Locked and Unlock children by
 * name, so helper methods that use towerUI depend on Awake having run. Update polls affordability
 * every frame to toggle buttons and the highlight, and move coroutines slide the Unlock object
 * into the world and back.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerUI : MonoBehaviour
{
    private GameObject Locked;
    private GameObject Unlock;

    public bool unlockStart;
    public string nameTower;
    [Serializable]
    public class SeeADS
    {
        public MoveUIManager ADS;

        public Text diamondCount;

        public void IN(int price)
        {
            // Turns an inactive panel on; a panel already active is told to play its IN transition
            // instead.
            if (ADS.gameObject.activeSelf==false)
            {
                ADS.gameObject.SetActive(true);
            }
            else
            {
                ADS.IN();
            }
            diamondCount.text = Convert.ToString(price) +" кристаллов";
        }

    }
    [Serializable]
    public class LockedUI
    {
        public int priceUnblock;
        public Text price;
        private TowerUI towerUI;
        private bool Unlocked;


        public GameObject ShinigObj;

        /// <summary>
        /// Must be called before Unblock, LoadUnblock or Shinig, because they all reach the owning
        /// card through towerUI.
        /// </summary>
        public void LockedUIAdd(TowerUI towerUI)
        {
            this.towerUI = towerUI;
        }
        /// <summary>
        /// Buys the unlock when the saved balance covers the price, so with 50 diamonds and a price
        /// of 30 the new balance is 20. When the balance is short, it opens the ad offer showing
        /// the price. In both cases the info popup is moved out.
        /// </summary>
        public void Unblock()
        {
            int money = PlayerPrefs.GetInt("Diamond");
            if (priceUnblock <= money)
            {
                money -= priceUnblock;
                PlayerPrefs.SetInt("Diamond", money);
                towerUI.Unlock.SetActive(true);
                towerUI.Locked.SetActive(false);
                Unlocked = true;
                if (Sound.soundChange)
                {
                    AkSoundEngine.PostEvent("buy", towerUI.gameObject);
                }
                Achievements.SetCountTowersUnlock();
            }
            else
            {
                towerUI.seeADS.IN(priceUnblock);
            }
            towerUI.infoTowerUI.Out();
        }

        /// <summary>
        /// Changes the cost and its label together so the displayed and charged prices stay equal.
        /// </summary>
        public void NewPrice(int priceNew)
        {
            priceUnblock = priceNew;
            price.text = Convert.ToString(priceUnblock);
        }

        public bool unlocked()
        {
            return Unlocked;
        }

        /// <summary>
        /// Applies the unlocked state without charging diamonds, as used by Start when unlockStart
        /// is set and by the card's LoadUnblock.
        /// </summary>
        public void LoadUnblock()
        {
            towerUI.Unlock.SetActive(true);
            towerUI.Locked.SetActive(false);
            Unlocked = true;
        }

        /// <summary>
        /// Shows the highlight only while the current balance can pay for the unlock.
        /// </summary>
        public void Shinig()
        {

            if (ShinigObj != null)
            {
                int money = PlayerPrefs.GetInt("Diamond");
                if (priceUnblock > money)
                {
                    ShinigObj.SetActive(false);
                }
                else
                {

                    ShinigObj.SetActive(true);
                }
            }
            else
            {
                Debug.Log("Shining = null" + towerUI.gameObject);
            }
        }

    }
    [Serializable]
    public class UnlockUI
    {

        public Text Lvl;
        public Text priceUpgrade;
        /// <summary>
        /// Indexed by the current level index, and index 0 is displayed as level 1.
        /// </summary>
        private int[] price;
        private int index;
        public GameObject Lock, Unlock;
        public int MaxLevel;

        private TowerUI towerUI;
        /// <summary>
        /// Charges price[index] and advances one level while below MaxLevel, then checks for the
        /// maximum separately so a purchase that reaches it switches to the MAX state in the same
        /// call. With MaxLevel 3, index 2, price[2] 40 and a balance of 100, the balance becomes
        /// 60, index becomes 3 and the label reads MAX. The text is updated from price[index] after
        /// the increment, so the array needs an entry at index MaxLevel.
        /// </summary>
        public void UpgradeUP()
        {
            int money = PlayerPrefs.GetInt("Diamond");

            if (price[index] <= money)
            {
                if (MaxLevel > index)
                {
                    money = money - price[index];
                    PlayerPrefs.SetInt("Diamond", money);
                    index++;
                    priceUpgrade.text = Convert.ToString(price[index]);
                    Lvl.text = Convert.ToString(index + 1);
                    Achievements.SetFirstUpgrade();
                }
                if (MaxLevel == index)
                {
                    Unlock.SetActive(false);
                    Lock.SetActive(true);
                    priceUpgrade.text = "MAX";
                    Achievements.SetCountUpgradeTowers();

                }
            }
            else
            {
                towerUI.seeADS.IN(price[index]);
            }
        }
        public void CheackLevel()
        {
            if (MaxLevel == index)
            {
                Unlock.SetActive(false);
                Lock.SetActive(true);
            }
        }
        public int IndexAt()
        {
            return index;
        }
        /// <summary>
        /// Returns -1 once index runs past the array, and CallInfoTower treats -1 as nothing to
        /// show.
        /// </summary>
        public int priceAt()
        {
            if (index >= price.Length)
            {
                return -1;
            }
            return price[index];
        }

        public void towerUIAdd(TowerUI towerUI)
        {
            this.towerUI = towerUI;
        }
        /// <summary>
        /// Restores saved progress. The price label is written from price[index] even at max level
        /// and is then overwritten with MAX.
        /// </summary>
        public void Load(int index, int[] price)
        {
            this.price = price;
            this.index = index;
            priceUpgrade.text = Convert.ToString(price[index]);
            Lvl.text = Convert.ToString(index + 1);
            if (MaxLevel == index)
            {
                priceUpgrade.text = "MAX";
                Unlock.SetActive(false);
                Lock.SetActive(true);
            }
            CheackLevel();
        }
        /// <summary>
        /// Skipped at max level so the per-frame affordability check does not re-show the upgrade
        /// button that the MAX state hid.
        /// </summary>
        public void NonDiamond()
        {
            if (MaxLevel != index)
            {
                int money = PlayerPrefs.GetInt("Diamond");
                if (price[index] > money)
                {
                    Unlock.SetActive(false);
                }
                else
                {
                    Unlock.SetActive(true);            
                }
            }
        }
    }
    [Serializable]
    public class InfoTowerUI
    {
        public MoveUI InfoTower;
        public Text price;

        /// <summary>
        /// A price of -1 or a missing popup leaves everything unchanged. Otherwise the sibling
        /// panels under the same MoveUIManager are moved out, and this popup is activated or
        /// animated in.
        /// </summary>
        public void CallInfoTower(int price)
        {
            if (price != -1 && InfoTower != null)
            {
                InfoTower.transform.parent.GetComponent<MoveUIManager>().OUTExcept(InfoTower);
                if (InfoTower.gameObject.activeSelf == false)
                {
                    InfoTower.gameObject.SetActive(true);
                }
                else
                {
                    InfoTower.INMove();
                }
                this.price.text = Convert.ToString(price);

            }
        }
        public void Out()
        {
            InfoTower.OUTMove();
        }
    }

    public LockedUI lockedUI;
    public UnlockUI unlockUI;
    public SeeADS seeADS;
    public InfoTowerUI infoTowerUI;

    private SelectedTower selectedTower;

    private PriceManager priceManager;
    /// <summary>
    /// Gives the helpers their back-reference before any button or Update call can reach them.
    /// </summary>
    private void Awake()
    {

        lockedUI.LockedUIAdd(this);
        unlockUI.towerUIAdd(this);

        Locked = transform.Find("Locked").gameObject;
        Unlock = transform.Find("Unlock").gameObject;
    }

    void Start()
    {
        selectedTower = SelectedTower.Instance;
        priceManager = PriceManager.priceManager;
        if (unlockStart == true)
        {

            lockedUI.LoadUnblock();
        }
    }
    void Update()
    {
        // Affordability can change from other screens, so the button and highlight states are
        // refreshed every frame instead of only after purchases.
        unlockUI.NonDiamond();
        if (lockedUI.unlocked() == false)
        {
            lockedUI.Shinig();
        }
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }


    public void AddInWorld(Transform newPos)
    {
        StartCoroutine(move(Unlock.transform,newPos,false));
    }
    public void RemoveInWorld()
    {
        StartCoroutine(move(Unlock.transform, transform ,true));
    }
    /// <summary>
    /// Every 0.02-second wait, the object covers a fraction 5*fixedDeltaTime of the remaining gap,
    /// which is 10% with the default 0.02 step, until it is within 0.1 units and then snaps
    /// exactly. Passing remove reparents the object back under this card. The parameter named
    /// Unlock hides the field of the same name.
    /// </summary>
    private IEnumerator move(Transform Unlock,Transform newPos,bool remove = false)
    {
        while (Vector3.Distance(Unlock.position, newPos.position) > 0.1f)
        {
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(0.02f));
            Unlock.position = Vector3.LerpUnclamped(Unlock.position, newPos.position, 5*Time.fixedDeltaTime);
        }
        if (remove)
        {
            Unlock.SetParent(transform) ;
        }
        Unlock.position = newPos.position;
    }

    public void ClickUpgrade()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("Click_btn", gameObject);
        }
        if (lockedUI.unlocked())
        {
            unlockUI.UpgradeUP();
            infoTowerUI.Out();
        }
    }
    public void ClickLock()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("Click_btn", gameObject);
        }
        infoTowerUI.CallInfoTower(lockedUI.priceUnblock); 
    }
    public void ClickUpgradeLock()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("Click_btn", gameObject);
        }
        infoTowerUI.CallInfoTower(unlockUI.priceAt());

    }
    public void ClickTower()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("Click_btn", gameObject);
        }
        // Halts any slide still in progress before handing the Unlock object to the selection.
        StopAllCoroutines();
        selectedTower.Select(this, Unlock);
    }

    public void Onblock()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("Click_btn", gameObject);
        }
        // Purchase is attempted only while the card still shows its locked object.
        if (Locked.activeSelf == true)
        {
            lockedUI.Unblock();
        }
    }


    public bool ReturnBuy()
    {
        return lockedUI.unlocked();
    }

    public int IndexUpgrade()
    {
        return unlockUI.IndexAt();
    }

    public void LoadTowerInfo(int index,int[] price)
    {
        unlockUI.Load(index, price);
    }
    public void LoadPrice(int price)
    {
        lockedUI.NewPrice(price);
    }

    public void LoadUnblock()
    {
        lockedUI.LoadUnblock();
    }
}
