// Stand-in for Unity UI Extensions' SoftMaskScript (outside library, not rebuilt): keeps its alpha mask texture, masks nothing.
namespace UnityEngine.UI.Extensions
{
    public class SoftMaskScript : MonoBehaviour
    {
        public Texture AlphaMask;
    }
}
