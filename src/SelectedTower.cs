/*
 * Manages four tower slots. OnBox flags which slots are open: slots 0 and 1 always are, and slots
 * 2 and 3 are bought with the "Diamond" count kept in PlayerPrefs. TowersOnWorld holds the TowerUI
 * placed in each slot, and Select moves a tower into the first open empty slot or takes it back
 * out of its slot. OnBoxAt and nameTowers hand the state out, and LoadOnBox and LoadTowersOnWorld
 * put it back. Instance is set in Awake, so other objects can read it from Start onward.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class SelectedTower : MonoBehaviour
{
    public Transform Empty;

    /// <summary>
    /// Purchase panel for slots 2 and 3. Unlock and price are indexed by slot number minus two, and
    /// index holds the slot last passed to UnblockBoxInfo.
    /// </summary>
    [System.Serializable]
    public class OpenBox
    {
        public MoveUI Info;
        public Text InfoPrice;
        public GameObject[] Unlock = new GameObject[2];

        int index;

        public int[] price = new int[2];
        public int indexAt()
        {
            return index;
        }
        public void IndexNew(int index)
        {
            this.index = index;
        }
    }

    public OpenBox openBox;

    /// <summary>
    /// One byte per slot; 1 means open and any other value counts as closed.
    /// </summary>
    byte[] OnBox = new byte[4];

    public List<TowerUI> TowersOnWorld = new List<TowerUI>();
    public Transform[] positions = new Transform[4];

    public static SelectedTower Instance
    {
        get;
        private set;
    }

    void Awake()
    {
        Instance = this;
        allTowerUI = FindObjectsOfType<TowerUI>();
    }
    
    void Start()
    {
        OnBox[0] = 1;
        OnBox[1] = 1;

        if(Sound.soundChange) {AkSoundEngine.PostEvent("mapStart", gameObject); }
    }

    /// <summary>
    /// Keeps a reference to the caller's array instead of copying it, so forcing slots 0 and 1 open
    /// also writes into that array. The array needs at least four elements.
    /// </summary>
    public void LoadOnBox (byte[] i)
    {
        OnBox = i;

        OnBox[0] = 1;
        OnBox[1] = 1;
        for (int l = 2; l < 4; l++)
        {
            if (OnBox[l] == 1)
            {
                openBox.Unlock[l - 2].SetActive(true);
            }
        }
    }

    public byte[] OnBoxAt()
    {
        return OnBox;
    }

    /// <summary>
    /// Needs at least four entries in TowersOnWorld. An empty slot leaves null at its position in
    /// the result.
    /// </summary>
    public string[] nameTowers()
    {
        string[] s = new string[4];

        for (int n = 0; n < 4; n++)
        {
            if (TowersOnWorld[n] != null)
            {
                s[n] = TowersOnWorld[n].nameTower;
            }
        }

        return s;
    }

    public void LoadTowersOnWorld( string[] name)
    {
        StartCoroutine(loadTowers(name));
    }

    TowerUI[] allTowerUI;

    /// <summary>
    /// Waits one second through CoroutineUtilities.WaitForRealTime. Then, for each saved name, it
    /// calls ClickTower on the first TowerUI whose nameTower matches; a name with no match is
    /// skipped.
    /// </summary>
    System.Collections.IEnumerator loadTowers(string[] name)
    {
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1));

        for (int i = 0; i < name.Length; i++)
        {
            foreach (TowerUI tw in allTowerUI)
            {
                if (tw.nameTower == name[i])
                {
                    tw.ClickTower();
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Charges price[index - 2] diamonds for the slot chosen in UnblockBoxInfo, so that method must
    /// have been called first with 2 or 3. For example, 50 diamonds and a price of 30 leave 20 and
    /// open the slot. With too few diamonds, the panel only closes through OUTMove.
    /// </summary>
    public void UnblockBox()
    {
        int diamond = PlayerPrefs.GetInt("Diamond");
        if (openBox.price[openBox.indexAt() - 2] <= diamond)
        {
            diamond -= openBox.price[openBox.indexAt() - 2];
            PlayerPrefs.SetInt("Diamond", diamond);

            OnBox[openBox.indexAt()] = 1;
            openBox.Unlock[openBox.indexAt() - 2].SetActive(true);

            if (Sound.soundChange) { AkSoundEngine.PostEvent("buy", gameObject); }
        }
        openBox.Info.OUTMove();
    }

    /// <summary>
    /// index must be 2 or 3. The first call activates the panel, and later calls play it in through
    /// INMove.
    /// </summary>
    public void UnblockBoxInfo(int index)
    {
        if (!openBox.Info.gameObject.activeSelf)
        {
            openBox.Info.gameObject.SetActive(true);
        }
        else
        {
            openBox.Info.INMove();
        }

        openBox.InfoPrice.text = System.Convert.ToString(openBox.price[index - 2]);

        openBox.IndexNew(index);
    }

    /// <summary>
    /// Scans the slots in order and stops at the first slot that either holds this tower, which it
    /// clears, or is empty and open, where it places the tower. The Contains check stops a tower
    /// that already sits in a later slot from being placed again, so the scan goes on and removes
    /// it from that slot.
    /// </summary>
    public void Select(TowerUI tower, GameObject obj)
    {
        for (int i = 0; i < TowersOnWorld.Count; i++)
        {
            if (TowersOnWorld[i] == tower)
            {
                TowersOnWorld[i] = null;
                tower.RemoveInWorld();
                break;
            }

            if (TowersOnWorld[i] == null && OnBox[i] == 1 && !TowersOnWorld.Contains(tower))
            {
                obj.transform.SetParent(Empty);
                TowersOnWorld[i] = tower;
                tower.AddInWorld(positions[i]);
                break;
            }
        }
    }
}
