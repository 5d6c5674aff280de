// Stand-in for DOTween's Tween: the timeline shared by tweeners and sequences (delay, loops, time scale, callbacks).
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A timeline of <c>duration</c> seconds played <c>loops</c> times (-1 = forever) after <c>delay</c>.
    /// A root tween advances each engine frame (DOTween's manager); a tween put into a Sequence is moved by it.
    /// The first move sets the tween up (tweeners read their start value then) and calls OnStart.
    /// </summary>
    public abstract class Tween
    {
        /// <summary>Multiplies the time the tween advances by each frame (0 holds it still).</summary>
        public float timeScale = 1f;

        internal object target;
        internal float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal bool playing = true;
        internal bool active = true;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

        float delayElapsed;
        float elapsed;
        bool setUp, begun, completed;

        /// <summary>Time played, loops included and delay excluded; setting it skips the delay and jumps there.</summary>
        public float fullPosition
        {
            get { return elapsed; }
            set { delayElapsed = delay; Goto(value); }
        }

        internal float FullDuration { get { return duration <= 0 ? 0 : loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Length of a path tween's path (set up at once if needed); -1 for other tweens.</summary>
        public float PathLength()
        {
            SetUpOnce();
            return this is Tweener t ? t.pathLength : -1;
        }

        internal abstract void SetUp();

        /// <summary>Shows the state at <paramref name="position"/> seconds into loop number <paramref name="loop"/>.</summary>
        internal abstract void Render(int loop, float position);

        void SetUpOnce()
        {
            if (setUp) return;
            setUp = true;
            SetUp();
        }

        /// <summary>One frame of a root tween: the delay runs out first, then the timeline moves on.</summary>
        internal void Advance(float dt)
        {
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
            }
            Goto(elapsed + dt);
        }

        /// <summary>Moves to a time (clamped to the timeline), passing through the ends of the loops in between.</summary>
        internal void Goto(float to)
        {
            if (!active) return;
            to = Math.Max(0, Math.Min(to, FullDuration));
            if (begun && to == elapsed) return;
            SetUpOnce();
            if (!begun)
            {
                begun = true;
                Call(onStart);
            }
            float from = elapsed;
            elapsed = to;
            for (int k = LoopAt(from); k < LoopAt(to); k++)
            {
                Render(k, duration);
                if (!active) return;
                Call(onStepComplete);
            }
            int loop = LoopAt(to);
            Render(loop, to - loop * duration);
            if (!active) return;
            Call(onUpdate);
            bool wasCompleted = completed;
            completed = to >= FullDuration;
            if (!completed || wasCompleted) return;
            Call(onStepComplete);
            Call(onComplete);
            if (autoKill && parent == null) Kill(false);
        }

        int LoopAt(float time)
        {
            if (duration <= 0) return 0;
            int loop = (int)(time / duration);
            return loops < 0 ? loop : Math.Min(loop, loops - 1);
        }

        /// <summary>Stops the tween for good (after jumping to its end if <paramref name="complete"/>), then OnKill.</summary>
        internal virtual void Kill(bool complete)
        {
            if (!active) return;
            if (complete && loops >= 0)
            {
                delayElapsed = delay;
                Goto(FullDuration);
                if (!active) return;
            }
            active = false;
            DOTween.Remove(this);
            Call(onKill);
        }

        /// <summary>A callback's exception is logged and the tween goes on, as DOTween's safe mode does.</summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try { callback(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }
}
