/*
 * Keeps lifetime gameplay counters in PlayerPrefs and checks them against milestone values. Game
 * code calls the static Set methods on events such as a kill, a tower built, sold or upgraded, or
 * a spell cast. Each one reads its counter, adds one, writes it back and passes the new total to
 * an instance check on the singleton. The checks compare with exact values, so a milestone matches
 * once, on the call that reaches that count. First-time events are found by reading a counter as
 * zero before it is raised, which is also what PlayerPrefs returns for a key never written.
 */
using UnityEngine;

public class Achievements : MonoBehaviour
{
    public static Achievements Instance { get; private set; }

    // Use this for initialization
    void Awake()
    {
        // The first Awake wins: a second copy, from the scene loaded again, goes. The static Set
        // methods go through Instance, so one must exist before any of them runs.
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        // Keeps the surviving object across scene loads, so the static methods still reach it
        // later.
        DontDestroyOnLoad(gameObject);
    }

    // кол-во убитых врагов
    public static void SetEnemyKill(Enemy enemy)
    {
        // FirstBlood (Первое убийство)
        if (PlayerPrefs.GetInt("Walk") == 0 && PlayerPrefs.GetInt("Fly") == 0)
        {
            // Both kill counters still read 0 before this kill is counted, so this is the first
            // kill ever recorded; e.g. Walk 0 and Fly 0 here, then Walk becomes 1 below.
            Instance.FirstBlood();
        }

        // The enemy's type picks which counter is raised, and the check is told which counter the
        // total belongs to through its flag, false for fly.
        switch (enemy.GetComponent<Enemy>().type)
        {
            case Enemy.EnemyType.Walk:
                int walk = PlayerPrefs.GetInt("Walk");
                walk++;
                PlayerPrefs.SetInt("Walk", walk);
                Instance.CheakCountKill(walk);
                break;

            case Enemy.EnemyType.Fly:
                int fly = PlayerPrefs.GetInt("Fly");
                fly++;
                PlayerPrefs.SetInt("Fly", fly);
                Instance.CheakCountKill(fly, false);
                break;
        }
    }

    // кол-во построенных башней
    public static void SetBuildTowers()
    {
        int countBuild = 0;
        // A missing key reads as 0, so the first build stores 1.
        countBuild = PlayerPrefs.GetInt("countBuild");
        countBuild++;

        PlayerPrefs.SetInt("countBuild", countBuild);
        Instance.CheakCountBuild(countBuild);
    }

    private void CheakCountBuild(int countBuild)
    {
        // Only exact matches count: a total of 10 hits the first case, while 11 matches none.
        switch (countBuild)
        {
            case 10:
                break;

            case 50:
                break;

            case 250:
                break;

            case 500:
                break;

            case 1000:
                break;
        }
    }

    // первая кровь(первый убитый)
    void FirstBlood()
    {
        Debug.Log("FirstBlood");
    }

    // массовое убийство
    void CheakCountKill(int kills, bool walk = true)
    {
        // Walk and fly totals share these thresholds, so the 100th walk kill and the 100th fly
        // kill each match case 100 on their own.
        switch (kills)
        {
            case 100:
                break;

            case 500:
                break;

            case 1000:
                break;

            case 5000:
                break;

            case 10000:
                break;
        }
    }

    // кол-во улучшений
    public static void SetCountUpgrade()
    {
        int countUpgrade = 0;
        countUpgrade = PlayerPrefs.GetInt("countUpgrade");
        countUpgrade++;

        PlayerPrefs.SetInt("countUpgrade", countUpgrade);
        Instance.CheakCountUpgrade(countUpgrade);
    }

    void CheakCountUpgrade(int countUpgrade)
    {
        switch (countUpgrade)
        {
            case 10:
                break;

            case 50:
                break;

            case 250:
                break;

            case 500:
                break;

            case 1000:
                break;
        }
    }

    // кол-во продаж башен
    public static void SetSellTowers()
    {
        int countSellTowers = 0;
        countSellTowers = PlayerPrefs.GetInt("countSellTowers");
        countSellTowers++;

        PlayerPrefs.SetInt("countSellTowers", countSellTowers);
        Instance.CheakCountSellTowers(countSellTowers);
    }

    void CheakCountSellTowers(int countSellTowers)
    {
        // Sales use a shorter ladder of thresholds, ending at 100.
        switch (countSellTowers)
        {
            case 10:
                break;

            case 50:
                break;

            case 100:
                break;
        }
    }

    // кол-во заклинаний
    public static void SetCountSpells()
    {
        int countSpells = 0;
        countSpells = PlayerPrefs.GetInt("countSpells");
        countSpells++;

        PlayerPrefs.SetInt("countSpells", countSpells);
        Instance.CheakCountSpells(countSpells);
    }

    void CheakCountSpells(int countSpells)
    {
        switch (countSpells)
        {
            case 10:
                break;

            case 50:
                break;

            case 100:
                break;

            case 500:
                break;

            case 1000:
                break;
        }
    }

    // количество открытых башен
    public static void SetCountTowersUnlock()
    {
        int countTowersUnlock = 0;
        countTowersUnlock = PlayerPrefs.GetInt("countTowersUnlock");

        // первая разблокировка башни
        if (countTowersUnlock == 0)
        {
            // The count is read before the increment, so a stored 0 means this is the first
            // unlock.
            Instance.FirstUnlock();
        }

        countTowersUnlock++;

        PlayerPrefs.SetInt("countTowersUnlock", countTowersUnlock);

        // The ninth recorded unlock is logged as all towers; a tenth call stores 10 and logs
        // nothing.
        if (countTowersUnlock == 9)
        {
            Debug.Log("AllTowersUnlock");
        }
    }

    // первая разблокировка башни
    void FirstUnlock()
    {
        Debug.Log("FirstUnlock");
    }

    // первое улучшение башни
    public static void SetFirstUpgrade()
    {
        // The flag is stored as 1 on the first call. Later calls read 1 and do nothing, so the log
        // runs once until PlayerPrefs is cleared.
        int Fupgrade = 0;

        if (PlayerPrefs.GetInt("firstUpgrade") == 0)
        {
            Fupgrade++;
            Debug.Log("firstUpgrade");
            PlayerPrefs.SetInt("firstUpgrade", Fupgrade);
        }
    }

    // улучшения всех башен до максимума
    public static void SetCountUpgradeTowers()
    {
        int countUpgradeTowers = 0;
        countUpgradeTowers = PlayerPrefs.GetInt("countUpgradeTowers");

        // This is the same first-time test as for unlocks: 0 before the increment means the first
        // tower raised to maximum.
        if (countUpgradeTowers == 0)
        {
            // Первое улучшение башни до максимума
            Instance.FirstUpgradeMax();
        }

        countUpgradeTowers++;

        PlayerPrefs.SetInt("countUpgradeTowers", countUpgradeTowers);

        // Nine towers at maximum counts as all of them.
        if (countUpgradeTowers == 9)
        {
            Instance.AllUpgrade();
        }
    }

    // первая башня улучшена до максимума
    void FirstUpgradeMax()
    {
        Debug.Log("FirstUpgradeMax");
    }

    // все башни улучшены до максимума
    void AllUpgrade()
    {
        Debug.Log("AllUpgrade");
    }
}
