// Stand-in for DOTween's Sequence: tweens, intervals and callbacks laid on one timeline and played in order.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    /// <summary>
    /// Append puts a tween (its delay and loops included) at the end of the timeline, Join at the same
    /// time as the last one added, AppendInterval adds empty time, AppendCallback a call at the end.
    /// Moving forward calls the callbacks passed and moves every part that overlaps the stretch moved,
    /// in the order added (backwards in reverse order, without callbacks); parts not yet reached keep
    /// their start value unread. A new Restart loop first rewinds the parts.
    /// </summary>
    public sealed class Sequence : Tween
    {
        struct Part
        {
            public float time;
            public Tween tween;
            public TweenCallback callback;
        }

        readonly List<Part> parts = new List<Part>();
        float lastInsert;
        float at = -1;
        int renderedLoop;

        internal Sequence() { ease = Ease.Linear; }

        public Sequence Append(Tween t) { return Add(t, duration); }
        public Sequence Join(Tween t) { return Add(t, lastInsert); }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            parts.Add(new Part { time = duration, callback = callback });
            return this;
        }

        Sequence Add(Tween t, float time)
        {
            DOTween.Remove(t);
            t.parent = this;
            parts.Add(new Part { time = time, tween = t });
            lastInsert = time;
            duration = Math.Max(duration, time + t.delay + t.FullDuration);
            return this;
        }

        internal override void SetUp() { }

        internal override void Render(int loop, float position)
        {
            float t = loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - position : position;
            if (duration > 0) t = duration * Easing.Evaluate(ease, t / duration);
            if (loop != renderedLoop && loopType != LoopType.Yoyo)
            {
                Move(0);
                at = -1;
            }
            renderedLoop = loop;
            Move(t);
        }

        void Move(float to)
        {
            float from = at;
            at = to;
            bool forward = to >= from;
            for (int n = 0; n < parts.Count && active; n++)
            {
                Part p = parts[forward ? n : parts.Count - 1 - n];
                if (p.tween == null)
                {
                    if (forward && p.time > from && p.time <= to) Call(p.callback);
                    continue;
                }
                float start = p.time + p.tween.delay;
                if (start <= Math.Max(from, to) && start + p.tween.FullDuration >= Math.Min(from, to))
                    p.tween.Goto(to - start);
            }
        }

        internal override void Kill(bool complete)
        {
            base.Kill(complete);
            foreach (Part p in parts) p.tween?.Kill(false);
        }
    }
}
