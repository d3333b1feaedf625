/*
 * Holds per-level state and decides when the level ends. Update watches the static health and the
 * EndGame flag set by WaveManager. On loss or win it pauses time, swaps canvas panels, plays a
 * sound and restores calm music, and gameover makes this happen only once. Static copies of the
 * level index, loading object and move position let other code reach them without an instance.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class lvl : MonoBehaviour
{
    public static lvl level { get; private set; }

    public int money = 0;
    public static int health = 100;
    public int LevelIndex;
    static int lvlIndex;
    public GameObject Convas;
    public bool EndGame;
    bool gameover;
    public  GameObject loading;
    static GameObject loadingStatic;
    static Vector2 MovePosition;
    private void Awake()
    {
        // health is static and would keep its value between scene loads, so it is reset to 100
        // here.
        health = 100;
        level = this;
        // A tagged object must exist in the scene, because its screen position is cached for
        // MovePositionMoney.
        MovePosition = GameObject.FindGameObjectWithTag("MovePosotion").GetComponent<RectTransform>().position;
        Convas = GameObject.FindGameObjectWithTag("ConvasInGame");
        lvlIndex =LevelIndex;
        loadingStatic = loading;
    }
    void Start()
    {
        
    }
 
    void Update()
    {
        if (!gameover)
        {
            // Loss is checked first, so if health reaches 0 in the same frame that EndGame is set,
            // the level counts as lost.
            if (health <= 0)
            {
                Time.timeScale = 0;
                Convas.transform.Find("GameOver").GetComponent<MoveUIManager>().IN();
                Convas.transform.Find("InGameGui").GetComponent<MoveUIManager>().OUT();
                gameover = true;
                if (Sound.soundChange)
                {
                    AkSoundEngine.PostEvent("gameOverLose", gameObject);
                }
                CalmMusic();
            }
            else if (EndGame)
            {
                // Reports the finished level as "level" plus its index, then shows a full-screen
                // ad before the win panel appears.
                Click4OfferEventTracker.SendEvent("level" + lvlIndex);
                CyneVik.Ads.AdManager.Instance.ShowFull(null, null);
                Time.timeScale = 0;
                EndGame = false;
                Convas.transform.Find("Win").GetComponent<Win>().win();
                Convas.transform.Find("InGameGui").GetComponent<MoveUIManager>().OUT();
                gameover = true;
                CalmMusic();
                if (Sound.soundChange)
                {
                    AkSoundEngine.PostEvent("gameOver", gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Switches back to calm music and tells every tower to stop its sound.
    /// </summary>
    public void CalmMusic()
    {
        Sound.Music("calmMusic");
        foreach (Tower item in TowerManager.Instance.Towers)
        {
            item.SoundTower(false);
        }
    }


    public static Vector2 MovePositionMoney()
    {
       return MovePosition;
    }
    
    public static int GetLevelNumber()
    {
        return lvlIndex;   
    }

    public static void LoadingActive()
    {
        loadingStatic.SetActive(true);
    }
}
