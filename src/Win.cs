using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The victory panel. Start loads the level's best star count. win() plays a sound, shows the panel
/// and picks a tier from lvl.health. It then adds that tier's diamond reward, raises the stored
/// best only when beaten, and saves.
/// </summary>
public class Win : MonoBehaviour {
    public GameObject[] stars;
    public Text Diamond;
    public int[] diamondPlus = new int[3];
    public int starLevel;
    StrasSave ss;

    void Awake()
    {
        ss = GetComponent<StrasSave>();
    }

    void Start()
    {
        ss.Load();
        starLevel = ss.stars.amountStars;
    }

    public void win()
    {
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("win", this.gameObject);
        }
        GetComponent<MoveUIManager>().IN();
        // Tiers: health 100 gives stars[2] and diamondPlus[0]; 50 to 99 gives stars[1] and
        // diamondPlus[1]; below 50 gives stars[0] and diamondPlus[2]. Health 70 picks the middle
        // tier.
        if (lvl.health == 100)
        {
            stars[2].SetActive(true);
            Diamond.text = "+" + System.Convert.ToInt32(diamondPlus[0]);
            int Diam = PlayerPrefs.GetInt("Diamond");
            Diam += diamondPlus[0];
            PlayerPrefs.SetInt("Diamond", Diam);
            // Only the best result is kept: a previous 2 with a 1 now stays 2 and is saved as 3.
            // Diamonds are still added on every win.
            if (starLevel < 2)
            {
                starLevel = 2;
                ss.stars.amountStars = starLevel;
            }
        }
        
        else if (lvl.health < 100 && lvl.health >= 50)
        {
            stars[1].SetActive(true);
            Diamond.text = "+" + System.Convert.ToInt32(diamondPlus[1]);
            int Diam = PlayerPrefs.GetInt("Diamond");
            Diam += diamondPlus[1];
            PlayerPrefs.SetInt("Diamond", Diam);
            if (starLevel < 1)
            {
                starLevel = 1;
                ss.stars.amountStars = starLevel;
            }
        }
        else
        {
            stars[0].SetActive(true);
            Diamond.text = "+" + System.Convert.ToInt32(diamondPlus[2]);
            int Diam = PlayerPrefs.GetInt("Diamond");
            Diam += diamondPlus[2];
            PlayerPrefs.SetInt("Diamond", Diam);
            if (starLevel < 0)
            {
                starLevel = 0;
                ss.stars.amountStars = starLevel;
                
            }
        }
        // Always written, so an unchanged best is rewritten as it was.
        ss.Save();
    }
}
