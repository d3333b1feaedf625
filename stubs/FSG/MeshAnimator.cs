// Stand-in for the FSG MeshAnimator plug-in: its speed is kept; no animation plays and no mesh is
// drawn.
namespace FSG.MeshAnimator
{
    public class MeshAnimator : UnityEngine.MonoBehaviour
    {
        public float speed = 1;

        public void Play(int index) { }
    }
}
