// Stand-in for DOTween's static class and tween manager: creates sequences and generic tweens, and plays every tween on the engine's frames.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Keeps the root tweens (those not inside a Sequence) and moves each once a frame by the scaled frame
    /// time, or the unscaled one after SetUpdate(true), times its timeScale. A tween whose target was destroyed
    /// is killed. The first tween creates the "[DOTween]" object with its DOTweenComponent (kept across
    /// scenes); while that component is disabled no tween moves. An engine reset drops every tween.
    /// </summary>
    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;

        static DOTween()
        {
            Engine.FrameUpdate += Update;
            Engine.Resetting += () =>
            {
                tweens.Clear();
                component = null;
            };
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        /// <summary>Tweens any float through a getter (read at the start) and a setter.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener(null, duration, tw =>
            {
                float from = getter();
                return p => setter(from + (endValue - from) * p);
            }));
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                component = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            tweens.Add(tween);
            return tween;
        }

        internal static void Remove(Tween tween) { tweens.Remove(tween); }

        /// <summary>Kills the root tweens of a target (completing them first if asked); returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active || !ReferenceEquals(t.target, target)) continue;
                t.Kill(complete);
                count++;
            }
            return count;
        }

        static void Update()
        {
            if (tweens.Count == 0 || !component.isActiveAndEnabled) return;
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.active) continue;
                try
                {
                    if (t.target is UnityEngine.Object o && o == null) t.Kill(false);
                    else if (t.playing) t.Advance((t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime) * t.timeScale);
                }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
