// Stand-in for DOTween (DG.Tweening): keeps the live tweens and their loops, and Clear kills them all.
// It animates nothing.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        public int Loops { get; private set; } = 1;

        public Tween SetLoops(int loops)
        {
            Loops = loops;
            return this;
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        public readonly List<Tween> Tweens = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            Tweens.Add(tween);
            return this;
        }
    }

    public static class DOTween
    {
        public static readonly List<Tween> Live = new List<Tween>();

        public static Sequence Sequence() { return Keep(new Sequence()); }
        public static void Clear() { Live.Clear(); }

        internal static T Keep<T>(T tween) where T : Tween
        {
            Live.Add(tween);
            return tween;
        }
    }

    /// <summary>
    /// These shortcuts only record a tween and never change the target, unlike DOTween, which
    /// animates its rotation or scale over the duration.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration) { return DOTween.Keep(new Tweener()); }
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) { return DOTween.Keep(new Tweener()); }
    }
}
