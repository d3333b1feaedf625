using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLevel : MonoBehaviour {

    /// <summary>
    /// Shows loading, then loads the scene whose build index is one past the current level number.
    /// </summary>
    public void NextLvl()
    {
        lvl.LoadingActive();
        SceneManager.LoadSceneAsync(lvl.GetLevelNumber() + 1);
    }
}
