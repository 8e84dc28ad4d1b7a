// Stand-in for DOTween (DG.Tweening), the tween plug-in: real tweens from the current value to the target
// over the duration, advanced every frame by a hidden behaviour, as the plug-in does inside the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Unset takes the default curve, OutQuad.</summary>
    public enum Ease { Unset, Linear, OutQuad }

    public delegate void TweenCallback();

    public class Tween
    {
        internal object target, id;
        internal float duration, delay, elapsed;
        internal Ease ease;
        internal bool started, paused;
        internal Action begin;
        internal Action<float> apply;
        TweenCallback onComplete;

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween SetDelay(float seconds) { delay = seconds; return this; }
        public Tween SetId(object value) { id = value; return this; }

        /// <summary>Advances the tween; true once it has ended.</summary>
        internal bool Advance(float deltaTime)
        {
            if (target is UnityEngine.Object o && o == null) return true;
            if (paused) return false;
            elapsed += deltaTime;
            if (elapsed < delay) return false;
            if (!started) { started = true; begin(); }
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            // Every ease but Linear takes the OutQuad curve t·(2−t) here, so this stub knows only
            // these two curves, where DOTween offers many more.
            apply(ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        internal static Tween Add(object target, float duration, Action begin, Action<float> apply)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                runner.AddComponent<DOTweenComponent>();
            }
            var tween = new Tween { target = target, duration = duration, begin = begin, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Kills every tween with this id; they do not complete.</summary>
        public static int Kill(object id)
        {
            // This matches the id only, while DOTween's Kill also kills tweens whose target is the
            // given object.
            return tweens.RemoveAll(t => Equals(t.id, id));
        }
    }

    /// <summary>The hidden behaviour that advances the tweens each frame.</summary>
    class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in DOTween.tweens.ToList())
                if (DOTween.tweens.Contains(tween) && tween.Advance(Time.deltaTime)) DOTween.tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        static Tween Move(Transform t, float duration, Func<Vector3, Vector3> to)
        {
            Vector3 from = Vector3.zero, end = Vector3.zero;
            return DOTween.Add(t, duration, () => { from = t.localPosition; end = to(from); }, k => t.localPosition = Vector3.Lerp(from, end, k));
        }

        public static Tween DOLocalMove(this Transform t, Vector3 endValue, float duration) { return Move(t, duration, p => endValue); }
        public static Tween DOLocalMoveX(this Transform t, float endValue, float duration) { return Move(t, duration, p => new Vector3(endValue, p.y, p.z)); }
        public static Tween DOLocalMoveY(this Transform t, float endValue, float duration) { return Move(t, duration, p => new Vector3(p.x, endValue, p.z)); }

        public static Tween DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
        {
            Quaternion from = Quaternion.identity;
            return DOTween.Add(t, duration, () => from = t.rotation, k => t.rotation = Quaternion.Slerp(from, endValue, k));
        }

        public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localScale, k => t.localScale = Vector3.Lerp(from, endValue, k));
        }

        /// <summary>Shakes around the start position with a fading strength, and ends where it started.</summary>
        public static Tween DOShakePosition(this Transform t, float duration, float strength, int vibrato)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localPosition, k =>
            {
                double angle = k * vibrato * 2 * Math.PI;
                // This stub's shake runs in a fixed circle in x and y, turning vibrato times,
                // whereas DOTween shakes in random directions.
                t.localPosition = from + new Vector3((float)Math.Sin(angle), (float)Math.Cos(angle), 0) * (k >= 1 ? 0 : strength * (1 - k));
            }).SetEase(Ease.Linear);
        }

        /// <summary>Swings the scale out by punch and back, and ends where it started.</summary>
        public static Tween DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity)
        {
            Vector3 from = Vector3.zero;
            return DOTween.Add(t, duration, () => from = t.localScale, k =>
                t.localScale = from + punch * (float)(Math.Sin(k * Math.PI * (vibrato + 1)) * (1 - k * elasticity / 2))).SetEase(Ease.Linear);
        }

        public static Tween DOColor(this Graphic g, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.Add(g, duration, () => from = g.color, k => g.color = Color.Lerp(from, endValue, k));
        }

        /// <summary>Pauses, or resumes, the tweens whose target is this component.</summary>
        public static int DOTogglePause(this Component target)
        {
            int n = 0;
            // This matches by target only, while DOTween also toggles tweens that use this
            // component as their id.
            foreach (var tween in DOTween.tweens.Where(tw => tw.target == (object)target)) { tween.paused = !tween.paused; n++; }
            return n;
        }
    }
}
