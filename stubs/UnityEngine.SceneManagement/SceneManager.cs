// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the current scene runs on while
// a requested scene loads; the host's builder for its build index builds it at the end of the
// frame after the first whole frame drawn since the request.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestScene(sceneBuildIndex);
        }
    }
}
