// Stand-in for DOTween's shortcut extensions on Unity types (Transform moves, scales, paths and shakes; fades; typed text; DOKill).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut makes a root tween whose target is the component it is called on; the start value is
    /// read when the tween starts (after its delay). One-axis shortcuts change only that axis.
    /// </summary>
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Float(target, duration, () => target.localScale.y, y =>
            {
                Vector3 s = target.localScale;
                s.y = y;
                target.localScale = s;
            }, endValue);
        }

        /// <summary>Moves the world position from where it is at the start through the waypoints; SetLookAt also turns it along the path.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            return DOTween.Add(new Tweener(target, duration, tw =>
            {
                List<Vector3> waypoints = new List<Vector3> { target.position };
                waypoints.AddRange(path);
                PathCurve curve = new PathCurve(waypoints, pathType, resolution);
                tw.pathLength = curve.Length;
                return p =>
                {
                    Vector3 position = curve.Point(p);
                    target.position = position;
                    if (tw.lookAhead < 0 || pathMode == PathMode.Ignore) return;
                    float step = Math.Max(tw.lookAhead, 0.01f);
                    Vector3 direction = p + step <= 1 ? curve.Point(p + step) - position : position - curve.Point(p - step);
                    if (direction == Vector3.zero) return;
                    float angle = (float)Math.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                    if (pathMode == PathMode.Full3D) target.rotation = Quaternion.LookRotation(direction);
                    else target.rotation = Quaternion.Euler(0, 0, pathMode == PathMode.TopDown2D ? angle - 90 : angle);
                };
            }));
        }

        /// <summary>
        /// Shakes the local position about where it is at the start, in the x-y plane: <paramref name="vibrato"/> moves
        /// a second, each roughly opposite the last (off by up to <paramref name="randomness"/> degrees), as far as
        /// <paramref name="strength"/> (shrinking to nothing if <paramref name="fadeOut"/>), ending where it began.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            Tweener tween = DOTween.Add(new Tweener(target, duration, tw =>
            {
                Vector3 start = target.localPosition;
                int moves = Math.Max(2, (int)(vibrato * duration));
                Vector3[] points = new Vector3[moves + 1];
                float angle = UnityEngine.Random.Range(0f, 360f);
                points[0] = start;
                points[moves] = start;
                for (int i = 1; i < moves; i++)
                {
                    float size = fadeOut ? (float)(moves - i) / moves : 1;
                    float radians = angle * Mathf.Deg2Rad;
                    points[i] = start + new Vector3((float)Math.Cos(radians) * strength.x, (float)Math.Sin(radians) * strength.y, 0) * size;
                    angle += 180 + UnityEngine.Random.Range(-randomness, randomness);
                }
                return p =>
                {
                    float at = Mathf.Clamp01(p) * moves;
                    int i = Math.Min((int)at, moves - 1);
                    Vector3 v = Vector3.Lerp(points[i], points[i + 1], at - i);
                    target.localPosition = snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
                };
            }));
            return tween.SetEase(Ease.Linear);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Float(target, duration, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return Float(target, duration, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue);
        }

        /// <summary>Types the new text over the old one: the first characters become the new text's, the rest stay the old text's while its length moves to the new one.</summary>
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, duration, tw =>
            {
                string from = target.text;
                return p =>
                {
                    p = Mathf.Clamp01(p);
                    int shown = (int)Math.Round(p * endValue.Length);
                    int length = (int)Math.Round(from.Length + (endValue.Length - from.Length) * p);
                    target.text = endValue.Substring(0, shown) + (length > shown && from.Length > shown ? from.Substring(shown, Math.Min(length, from.Length) - shown) : "");
                };
            }));
        }

        /// <summary>Kills the tweens whose target is this component (completing them first if asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

        static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            return DOTween.Add(new Tweener(target, duration, tw =>
            {
                Vector3 from = get();
                return p => set(Vector3.LerpUnclamped(from, endValue, p));
            }));
        }

        static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float endValue)
        {
            return DOTween.Add(new Tweener(target, duration, tw =>
            {
                float from = get();
                return p => set(from + (endValue - from) * p);
            }));
        }
    }
}
