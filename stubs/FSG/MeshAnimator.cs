// Stand-in for the FSG MeshAnimator plug-in: the animation asked for and its speed are kept; no
// mesh is drawn.
namespace FSG.MeshAnimator
{
    public class MeshAnimator : UnityEngine.MonoBehaviour
    {
        public float speed = 1;
        public int currentAnimation;

        public void Play(int index) { currentAnimation = index; }
    }
}
