using UnityEngine;

/// <summary>
/// Level tile that switches its child "Locked" and "Unlocked" objects.
/// </summary>
public class level : MonoBehaviour {
    GameObject Locked;
    GameObject Unlocked;
    public int index;
    public SelectLevel levelUnlock;
    MenuGame menu;

    void Awake()
    {
        menu = FindObjectOfType<MenuGame>();
        Locked = transform.Find("Locked").gameObject;
        Unlocked = transform.Find("Unlocked").gameObject;
        levelUnlock = Unlocked.GetComponent<SelectLevel>();
    }

    void Start()
    {
        index = Unlocked.GetComponent<SelectLevel>().index;
        // SelectLevel indexes start at 1, so they map to slot index-1; MenuGame.Start fills the
        // same slot when it runs first.
        menu.lvl[index - 1] = this;
    }

    public void Unlock(bool count)
    {
        if (count)
        {
            Unlocked.SetActive(true);
            Locked.SetActive(false);
        }
        else
        {
            Unlocked.SetActive(false);
            Locked.SetActive(true);
        }
    }
}
