using UnityEngine;

/// <summary>
/// Persistent Wwise sound holder shared through static state.
/// </summary>
public class Sound : MonoBehaviour
{
    static GameObject obj;

    void Awake()
    {
        // The scene loaded again brings a second holder: it goes, and the kept one plays on alone.
        if (obj)
        {
            Destroy(gameObject);
            return;
        }
        obj = this.gameObject;
        // Kept across scenes so the static obj stays valid.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        AkSoundEngine.PostEvent("levelMusic", obj);
    }

    public static bool musicChange = true;
    public static bool soundChange = true;
    public static void Music(string name)
    {
        if (musicChange)
        {
            AkSoundEngine.SetSwitch("levelMusic", name, obj);
        }
    }
    public static void SoundChange(bool on)
    {
        soundChange = on;
        // The menu has no TowerManager: the towers get the setting only in a level.
        if (TowerManager.Instance != null)
        {
            TowerManager.Instance.setSound(on);
        }
    }


    /// <summary>
    /// The switch is cleared first, while musicChange still holds its old value.
    /// </summary>
    public static void MusicChange(bool on)
    {
        Music(string.Empty);
        musicChange = on;
    }
}
