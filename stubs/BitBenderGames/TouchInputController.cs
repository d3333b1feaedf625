// Stand-in for the BitBenderGames touch camera plug-in: a behaviour that is enabled or not; it
// moves no camera.
namespace BitBenderGames
{
    public class TouchInputController : UnityEngine.MonoBehaviour
    {
    }
}
