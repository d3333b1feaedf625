/*
 * A level button. Awake reads the stored stars for "Level"+index, which are stored one higher, so
 * a missing key (0) gives -1, meaning none. A stored 3 gives amountStars 2 and shows star[2].
 * Select adds itself to the menu's list if absent, hides every Chosen mark, then shows its own and
 * sets menu.levelIndex.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour {
    public GameObject Chosen;
    public int index;
    public GameObject[] star;
    public int amountStars;
    MenuGame menu;

    void Awake()
    {
        menu = FindObjectOfType<MenuGame>();
        amountStars = PlayerPrefs.GetInt("Level" + System.Convert.ToString(index))-1;
        if (amountStars != -1)
        {
            star[amountStars].SetActive(true);
        }
    }

    public void Select()
    {
        if (!menu.levels.Contains(this))
        {
            menu.levels.Add(this);
        }
        foreach (var item in menu.levels)
	    {
		    item.Chosen.SetActive(false);
	    }
        menu.levelIndex = index;
        Chosen.SetActive(true);
    }
}
