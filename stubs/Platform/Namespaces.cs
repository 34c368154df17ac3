// Stand-in for DOTween and Unity's ImageEffects standard assets: imported by the game, not used; one type each so the namespaces exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour
    {
    }
}
