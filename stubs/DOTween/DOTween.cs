// Stand-in for DOTween (DG.Tweening): each tween moves its transform over its duration in scaled time and ends exactly on its target.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Transform target, float duration, Action<float> apply)
        {
            var t = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        // Tweens of a destroyed object stop.
        internal static void Step()
        {
            foreach (var t in tweens.ToArray())
            {
                t.elapsed += Time.deltaTime;
                bool done = t.target == null || t.elapsed >= t.duration - 1e-4f;
                if (t.target != null) t.apply(done ? 1 : t.elapsed / t.duration);
                if (done) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here; DOTween rounds the moved values to whole numbers when it is
        /// true.
        /// </summary>
        public static Tween DOMove(this Transform t, Vector3 to, float duration, bool snapping = false)
        {
            Vector3 from = t.position;
            return DOTween.Add(t, duration, k => t.position = Vector3.Lerp(from, to, k));
        }

        public static Tween DOMoveX(this Transform t, float to, float duration)
        {
            float from = t.position.x;
            return DOTween.Add(t, duration, k => t.position = new Vector3(from * (1 - k) + to * k, t.position.y, t.position.z));
        }

        public static Tween DOMoveY(this Transform t, float to, float duration)
        {
            float from = t.position.y;
            return DOTween.Add(t, duration, k => t.position = new Vector3(t.position.x, from * (1 - k) + to * k, t.position.z));
        }

        public static Tween DOScale(this Transform t, Vector3 to, float duration)
        {
            Vector3 from = t.localScale;
            return DOTween.Add(t, duration, k => t.localScale = Vector3.Lerp(from, to, k));
        }

        public static Tween DOLocalRotate(this Transform t, Vector3 to, float duration)
        {
            Quaternion from = t.localRotation, target = Quaternion.Euler(to);
            return DOTween.Add(t, duration, k => t.localRotation = Quaternion.Lerp(from, target, k));
        }

        // Shakes the scale by punch, fading out, and ends where it began.
        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = t.localScale;
            // elasticity is ignored here; in DOTween it sets how far the shake goes back past the
            // starting scale.
            return DOTween.Add(t, duration, k => t.localScale = from + punch * ((1 - k) * (float)Math.Sin(k * Math.PI * vibrato)));
        }
    }
}
