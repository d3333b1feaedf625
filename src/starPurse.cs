using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows total stars over the maximum: amountStars+1 summed over menu.levels, against 3 per level.
/// Four levels with 2, 0, -1 and -1 show 4/12. It relies on SelectLevel having read its stars in
/// Awake.
/// </summary>
public class starPurse : MonoBehaviour {
    Text text;
    MenuGame menu;
    int amountStars;

    void Start()
    {
        menu = FindObjectOfType<MenuGame>();
        foreach (var item in menu.levels)
        {
            amountStars += item.amountStars + 1;
        }
        text = GetComponent<Text>();
        text.text = System.Convert.ToString(amountStars) + "/" + System.Convert.ToString(menu.levels.Count * 3);
    }
}
