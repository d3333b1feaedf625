using UnityEngine;
using UnityEngine.SceneManagement;
using CyneVik.Ads;
/// <summary>
/// ExitGame switches to calm music, shows the loading object and loads scene build index 0
/// asynchronously. ExitGameMenu hands off to AdManager's ShowBeforeExit.
/// </summary>
public class Exit : MonoBehaviour {
    lvl lvl;
    void Awake()
    {
        lvl = FindObjectOfType<lvl>();
    }
    public void ExitGame()
    {
        lvl.CalmMusic();
        lvl.loading.SetActive(true);
        SceneManager.LoadSceneAsync(0);
    }
    public void ExitGameMenu()
    {
        AdManager.Instance.ShowBeforeExit();
    }
}
