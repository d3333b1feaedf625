/*
 * Calls lvl.LoadingActive, reloads the scene at the index lvl.GetLevelNumber returns, and switches
 * the music to "calmMusic".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestertScene : MonoBehaviour
{
    public void RestartScene()
    {
        lvl.LoadingActive();
        SceneManager.LoadSceneAsync(lvl.GetLevelNumber());
        Sound.Music("calmMusic");
    }
}
