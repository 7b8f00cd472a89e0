// Stand-in for the DOTween plug-in (DG.Tweening): with no renderer, a tween lands on its end value at once.
using UnityEngine;

namespace DG.Tweening
{
    public class Tween { }

    public static class ShortcutExtensions
    {
        public static Tween DOScaleX(this Transform target, float endValue, float duration)
        {
            target.localScale.x = endValue;
            return new Tween();
        }
    }
}
