// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): a requested scene is built by
// the host's builder for its build index at the end of the frame.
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
