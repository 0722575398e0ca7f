// Stand-in for DOTween (DG.Tweening): Tween, Tweener and the DOPunchScale shortcut. Written from the project's callers; not DOTween's code.
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>A tween. In this stand-in every tween ends as soon as it is made, at its end value.</summary>
    public abstract class Tween
    {
    }

    public class Tweener : Tween
    {
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Punches the scale towards scale + punch and back. A punch ends where it began, so the scale is left as it is.
        /// </summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return new Tweener();
        }
    }
}

namespace DG.Tweening.Core
{
    // The project imports this namespace but calls nothing from it.
    internal static class NamespaceAnchor
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The project imports this namespace but calls nothing from it.
    internal static class NamespaceAnchor
    {
    }
}
