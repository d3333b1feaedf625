/*
 * A tower card on the tower selection screen. Start writes the build price for nameTower into the
 * child Text. If the save holds selected towers, the card restores its own slot through
 * TowersSlelect.LoadSelect. Clicks either show the InfoTower panel or toggle the card's selection
 * through ts.Select, which always gets OnChoice as it was before the flip. Update moves the card
 * toward newparent while fly is set and reparents it on arrival.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChoiceTower : MonoBehaviour {
    SaveOnLoad sl;
    public string nameTower;
    TowersSlelect ts;
    public bool OnChoice;
    public bool mayChoice;
    public GameObject Unlocked;
    public GameObject parent;
    public bool fly;
    public int index;
    public MoveUI InfoTower;
    public Transform newparent;
    Text price;

    void Awake()
    {
        price = GetComponentInChildren<Text>();
        parent = this.gameObject.transform.parent.gameObject;
        ts = FindObjectOfType<TowersSlelect>();
        sl = FindObjectOfType<SaveOnLoad>();
    }

    void Start()
    {
        PriceManager pm = FindObjectOfType<PriceManager>();
        // "Launcher" uses the rocket price; a name matching no case leaves the text unchanged.
        switch (nameTower)
        {
            case "Hammer":
                price.text = System.Convert.ToString(pm.hammer.priceBuyGame);
                break;
            case "Cannon":
                price.text = System.Convert.ToString(pm.cannon.priceBuyGame);
                break;
            case "Crystal":
                price.text = System.Convert.ToString(pm.crystal.priceBuyGame);
                break;
            case "Tesla":
                price.text = System.Convert.ToString(pm.tesla.priceBuyGame);
                break;
            case "Fire":
                price.text = System.Convert.ToString(pm.fire.priceBuyGame);
                break;
            case "Acid":
                price.text = System.Convert.ToString(pm.acid.priceBuyGame);
                break;
            case "Crossbow":
                price.text = System.Convert.ToString(pm.crossbow.priceBuyGame);
                break;
            case "Laser":
                price.text = System.Convert.ToString(pm.laser.priceBuyGame);
                break;
            case "Gatling":
                price.text = System.Convert.ToString(pm.gatling.priceBuyGame);
                break;
            case "Launcher":
                price.text = System.Convert.ToString(pm.rocket.priceBuyGame);
                break;
            default:
                break;
        }

        if (sl.objsave.SelectedTower.Length != 0)
        {
            // Only the first four slots are read, so a non-empty SelectedTower must hold at least
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                if (sl.objsave.SelectedTower[i] == nameTower)
                {
                    Select(i);
                    break;
                }
            }
        }
    }

    public void OnClick()
    {
        AkSoundEngine.PostEvent("Click_btn", this.gameObject);
        // While the card is not chosen, the first click shows InfoTower and later clicks call
        // INMove on it; once chosen, a click deselects it.
        if (!OnChoice)
        {
            if (!InfoTower.gameObject.activeSelf)
            {
                InfoTower.gameObject.SetActive(true);
            }
            else
            {
                InfoTower.INMove();
            }
        }
        else
        {
            ts.Select(this.gameObject, OnChoice);
            OnChoice = !OnChoice;
        }
    }

    void Update()
    {
        if (fly)
        {
            // Each frame closes 10% of the remaining gap, so the motion slows down: 100 units away
            // becomes 90 after one frame. Within 0.5 units the card snaps to the target, is
            // reparented, and fly is cleared.
            if (Vector3.Distance(this.transform.position, newparent.transform.position) > 0.5f)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, newparent.transform.position, 0.1f);
            }
            else
            {
                fly = false;
                GetComponent<RectTransform>().position = newparent.transform.position;
                transform.SetParent(newparent.transform);
            }
        }
    }
    /// <summary>
    /// Toggles the selection in either state, unlike OnClick, and tells InfoTower to move out.
    /// </summary>
    public void ClickSelect()
    {
        AkSoundEngine.PostEvent("Click_btn", this.gameObject);
        ts.Select(this.gameObject, OnChoice);
        OnChoice = !OnChoice;
        InfoTower.OUT_move = true;
    }
    /// <summary>
    /// Used when restoring a saved selection: LoadSelect places the card in slot i, then OnChoice
    /// is flipped as after a click.
    /// </summary>
    void Select(int i)
    {
        ts.LoadSelect(this.gameObject, i);
        OnChoice = !OnChoice;
    }
}
