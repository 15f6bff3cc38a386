// A small working replacement of the DOTween tween library (namespace DG.Tweening): the shortcuts
// and settings the game uses. A tween starts from its target's value when it starts (after its
// delay), eases to the end value and lands on it exactly at the end; it runs on the engine
// stand-in's frames, on scaled time unless SetUpdate(true). A zero-length tween completes on the
// next update. A tween whose target is destroyed is dropped without its callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InSine, OutQuad, OutBounce }

    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal Object target;
        internal float duration, delay, clock;
        internal int loops = 1, loopsDone;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, started, active = true;
        internal TweenCallback onComplete, onUpdate;

        internal abstract void Begin();
        internal abstract void Apply(float k);
    }

    public abstract class Tweener : Tween { }

    // Captures the start value when the tween starts and returns how to set the value at a point
    // of the way (0 at the start, 1 at the end).
    sealed class Driven : Tweener
    {
        readonly Func<Action<float>> begin;
        Action<float> apply;

        internal Driven(Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override void Begin() { apply = begin(); }
        internal override void Apply(float k) { apply(k); }
    }

    sealed class Completion : YieldInstruction
    {
        internal Tween tween;

        internal override bool keepWaiting { get { return tween.active; } }
    }

    public class DOTween
    {
        static readonly List<Tween> running = new List<Tween>();
        /// <summary>
        /// Shake offsets come from this fixed-seed generator, which Clear restarts, so shakes
        /// repeat exactly from run to run; DOTween itself draws shake offsets from Unity's random
        /// numbers.
        /// </summary>
        internal static System.Random shake = new System.Random(7);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(null, duration, () => { int from = getter(); return k => setter((int)Math.Round(from + (endValue - from) * k)); });
        }

        internal static Tweener Add(Object target, float duration, Func<Action<float>> begin)
        {
            var t = new Driven(target, duration, begin);
            running.Add(t);
            return t;
        }

        internal static void Clear()
        {
            running.Clear();
            shake = new System.Random(7);
        }

        internal static void Step(float scaledDelta, float unscaledDelta)
        {
            foreach (var t in running.ToList())
            {
                if (!t.active) continue;
                if (!ReferenceEquals(t.target, null) && !t.target) { Kill(t); continue; }
                t.clock += t.unscaled ? unscaledDelta : scaledDelta;
                if (!t.started)
                {
                    if (t.clock < t.delay) continue;
                    t.clock -= t.delay;
                    t.started = true;
                    if (!Run(t, t.Begin)) { Kill(t); continue; }
                }
                Advance(t);
            }
        }

        static void Advance(Tween t)
        {
            while (t.active)
            {
                if (t.duration > 0f && t.clock < t.duration)
                {
                    float k = Eased(t.ease, t.clock / t.duration);
                    if (Run(t, () => t.Apply(k))) Run(t, () => t.onUpdate?.Invoke());
                    else Kill(t);
                    return;
                }
                if (!Run(t, () => t.Apply(1f))) { Kill(t); return; }
                Run(t, () => t.onUpdate?.Invoke());
                t.loopsDone++;
                if (t.loops >= 0 && t.loopsDone >= Math.Max(1, t.loops))
                {
                    Kill(t);
                    Run(t, () => t.onComplete?.Invoke());
                    return;
                }
                if (t.duration <= 0f) return;
                t.clock -= t.duration;
                if (!Run(t, () => t.Apply(0f))) { Kill(t); return; }
            }
        }

        static bool Run(Tween t, Action action)
        {
            try { action(); return true; }
            catch (Exception e) { Engine.LogException(e); return false; }
        }

        static void Kill(Tween t)
        {
            t.active = false;
            running.Remove(t);
        }

        static float Eased(Ease ease, float k)
        {
            switch (ease)
            {
                case Ease.Linear: return k;
                case Ease.InSine: return 1f - (float)Math.Cos(k * Math.PI / 2);
                case Ease.OutBounce:
                    if (k < 1f / 2.75f) return 7.5625f * k * k;
                    if (k < 2f / 2.75f) { k -= 1.5f / 2.75f; return 7.5625f * k * k + 0.75f; }
                    if (k < 2.5f / 2.75f) { k -= 2.25f / 2.75f; return 7.5625f * k * k + 0.9375f; }
                    k -= 2.625f / 2.75f;
                    return 7.5625f * k * k + 0.984375f;
                default: return -k * (k - 2f);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
    }

    public static class TweenExtensions
    {
        public static YieldInstruction WaitForCompletion(this Tween t) { return new Completion { tween = t }; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { Vector3 a = target.position; return k => target.position = Vector3.LerpUnclamped(a, endValue, k); });
        }

        /// <summary>
        /// snapping is ignored here, as in DOLocalMoveY, DOAnchorPosY and DOShakePosition, whereas
        /// DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, duration, () => { Vector3 a = target.localPosition; return k => target.localPosition = Vector3.LerpUnclamped(a, endValue, k); });
        }

        // The single-axis moves change only their axis, so moves along other axes can run beside them.
        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.localPosition.x; return k => { var p = target.localPosition; p.x = a + (endValue - a) * k; target.localPosition = p; }; });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, duration, () => { float a = target.localPosition.y; return k => { var p = target.localPosition; p.y = a + (endValue - a) * k; target.localPosition = p; }; });
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.localPosition.z; return k => { var p = target.localPosition; p.z = a + (endValue - a) * k; target.localPosition = p; }; });
        }

        // Each angle turns the short way round to the end angle.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { var turn = Turn(target.eulerAngles, endValue); return k => target.rotation = turn(k); });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(target, duration, () => { var turn = Turn(target.localEulerAngles, endValue); return k => target.localRotation = turn(k); });
        }

        static Func<float, Quaternion> Turn(Vector3 from, Vector3 to)
        {
            var by = new Vector3(Shortest(to.x - from.x), Shortest(to.y - from.y), Shortest(to.z - from.z));
            return k => k >= 1f ? Quaternion.Euler(to) : Quaternion.Euler(from + by * k);
        }

        static float Shortest(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { Vector3 a = target.localScale; return k => target.localScale = Vector3.LerpUnclamped(a, endValue, k); });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.localScale.y; return k => { var s = target.localScale; s.y = a + (endValue - a) * k; target.localScale = s; }; });
        }

        // Swings about the start rotation, dying away to rest on it at the end.
        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            // elasticity is never read: the swing is always a sine damped by 1-k. In DOTween,
            // elasticity sets how far the punch swings back beyond the start rotation.
            return DOTween.Add(target, duration, () =>
            {
                Quaternion a = target.localRotation;
                return k => target.localRotation = k >= 1f ? a : a * Quaternion.Euler(punch * ((1f - k) * (float)Math.Sin(k * Math.PI * 2 * Math.Max(1, vibrato))));
            });
        }

        // Jumps to a random offset (within the strength) on each of the vibrato beats, dying away
        // to rest on the start value at the end.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato, float randomness, bool snapping)
        {
            // randomness is never read here, as in DOShakeRotation: each beat's offset is uniform
            // within plus or minus the strength on every axis. In DOTween, randomness shapes how
            // much each beat's direction may vary.
            return DOTween.Add(target, duration, () =>
            {
                Vector3 a = target.localPosition;
                var offsets = Offsets(strength, vibrato);
                return k => target.localPosition = k >= 1f ? a : a + offsets[(int)(k * offsets.Length)] * (1f - k);
            });
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato, float randomness)
        {
            return DOTween.Add(target, duration, () =>
            {
                Quaternion a = target.localRotation;
                var offsets = Offsets(strength, vibrato);
                return k => target.localRotation = k >= 1f ? a : a * Quaternion.Euler(offsets[(int)(k * offsets.Length)] * (1f - k));
            });
        }

        static Vector3[] Offsets(Vector3 strength, int vibrato)
        {
            Func<float> next = () => (float)(DOTween.shake.NextDouble() * 2 - 1);
            return Enumerable.Range(0, Math.Max(1, vibrato)).Select(_ => new Vector3(strength.x * next(), strength.y * next(), strength.z * next())).ToArray();
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { Color a = target.color; return k => target.color = Color.LerpUnclamped(a, endValue, k); });
        }

        public static Tweener DOFade(this Material target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.color.a; return k => { var c = target.color; c.a = a + (endValue - a) * k; target.color = c; }; });
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.color.a; return k => { var c = target.color; c.a = a + (endValue - a) * k; target.color = c; }; });
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.fillAmount; return k => target.fillAmount = a + (endValue - a) * k; });
        }

        // Writes the end text over the start text from the left, a share of its letters at a time.
        public static Tweener DOText(this Text target, string endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                string a = target.text;
                return k =>
                {
                    int n = (int)Math.Round(endValue.Length * k);
                    target.text = endValue.Substring(0, n) + (a.Length > n && k < 1f ? a.Substring(n) : "");
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.Add(target, duration, () =>
            {
                Vector2 a = target.anchoredPosition;
                return k => target.anchoredPosition = new Vector2(a.x + (endValue.x - a.x) * k, a.y + (endValue.y - a.y) * k);
            });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return DOTween.Add(target, duration, () => { float a = target.anchoredPosition.x; return k => target.anchoredPosition = new Vector2(a + (endValue - a) * k, target.anchoredPosition.y); });
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Add(target, duration, () => { float a = target.anchoredPosition.y; return k => target.anchoredPosition = new Vector2(target.anchoredPosition.x, a + (endValue - a) * k); });
        }
    }
}
