// Stand-in for DOTween's Tweener: a tween that moves one value from its start (read when it starts) to an end value.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Built from a set-up function that reads the start value and returns the setter for an eased
    /// progress (0 = start, 1 = end; may overshoot for Back/Elastic, and counts up per loop when Incremental).
    /// A tweener whose target was destroyed is killed, with the Sequence that holds it, as DOTween's safe mode does.
    /// </summary>
    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> setUp;
        Action<float> apply;

        /// <summary>Path tweens: how far ahead (0..1) SetLookAt looks; -1 = no orientation.</summary>
        internal float lookAhead = -1;
        internal float pathLength = -1;

        internal Tweener(object target, float duration, Func<Tweener, Action<float>> setUp)
        {
            this.target = target;
            this.duration = duration;
            this.setUp = setUp;
            ease = Ease.OutQuad;
        }

        internal override void SetUp() { apply = setUp(this); }

        internal override void Render(int loop, float position)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                Tween root = this;
                while (root.parent != null) root = root.parent;
                root.Kill(false);
                return;
            }
            float t = duration > 0 ? position / duration : 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            float value = Easing.Evaluate(ease, t);
            if (loopType == LoopType.Incremental) value += loop;
            apply(value);
        }
    }
}
