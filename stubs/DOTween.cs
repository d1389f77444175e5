// Stand-in for DOTween (not its code): tweens that move their values over the engine's frames,
// with the calls the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Action onComplete;
        internal object target;
        Ease ease = Ease.OutQuad;
        bool autoKill = true, unscaled, paused;
        int loops = 1, loopsDone;
        LoopType loopType;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            DOTween.tweens.Add(this);
        }

        public Tween SetEase(Ease e) { ease = e; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = () => action(); return this; }
        /// <summary>
        /// The value is kept but never read: every tween here is removed once its loops finish,
        /// while DOTween keeps a tween whose auto-kill is off.
        /// </summary>
        public Tween SetAutoKill(bool value) { autoKill = value; return this; }
        public Tween SetUpdate(bool isIndependentUpdate) { unscaled = isIndependentUpdate; return this; }
        public Tween SetLoops(int count, LoopType type = LoopType.Restart) { loops = count; loopType = type; return this; }
        public Tween SetTarget(object t) { target = t; return this; }
        public void Pause() => paused = true;
        public void Kill() => DOTween.tweens.Remove(this);

        internal void Update()
        {
            if (paused) return;
            if (target is UnityEngine.Object o && !o) { Kill(); return; }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
            bool back = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
            apply(Evaluate(back ? 1 - t : t));
            if (t < 1) return;
            loopsDone++;
            if (loops < 0 || loopsDone < loops) { elapsed = 0; return; }
            Kill();
            onComplete?.Invoke();
        }

        float Evaluate(float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case Ease.InBack: return t * t * ((s + 1) * t - s);
                case Ease.OutBack: return 1 + (t - 1) * (t - 1) * ((s + 1) * (t - 1) + s);
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public delegate void TweenCallback();

    public static class DOTween
    {
        internal static List<Tween> tweens = new List<Tween>();

        public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float start = getter();
            return new Tween(duration, t => setter(start + (endValue - start) * t));
        }

        internal static Tween To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, object target)
        {
            var start = getter();
            return new Tween(duration, t => setter(start + (endValue - start) * t)).SetTarget(target);
        }

        internal static void Step()
        {
            foreach (var tween in tweens.ToList()) if (tweens.Contains(tween)) tween.Update();
        }

        internal static void Clear() => tweens.Clear();
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform t, Vector3 end, float duration) => DOTween.To(() => t.localPosition, v => t.localPosition = v, end, duration, t);
        public static Tween DOAnchorPos(this RectTransform t, Vector2 end, float duration) => DOTween.To(() => t.anchoredPosition, v => t.anchoredPosition = v, end, duration, t);
        public static Tween DOLocalRotate(this Transform t, Vector3 end, float duration) => DOTween.To(() => t.localEulerAngles, v => t.localEulerAngles = v, end, duration, t);
        public static Tween DOScale(this Transform t, Vector3 end, float duration) => DOTween.To(() => t.localScale, v => t.localScale = v, end, duration, t);
        public static Tween DOFade(this CanvasGroup g, float end, float duration) => DOTween.To(() => g.alpha, a => g.alpha = a, end, duration).SetTarget(g);
        public static Tween DOFade(this SpriteRenderer r, float end, float duration) => DOTween.To(() => r.color.a, a => r.color.a = a, end, duration).SetTarget(r);
        public static Tween DOFade(this TMP_Text text, float end, float duration) => DOTween.To(() => text.color.a, a => text.color.a = a, end, duration).SetTarget(text);

        /// <summary>Moves the camera about where it stands, by up to strength, then puts it back.</summary>
        public static Tween DOShakePosition(this Camera cam, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            var tr = cam.transform;
            Vector3 rest = tr.position, last = rest;
            return new Tween(duration, t =>
            {
                if (tr.position != last) rest = tr.position;
                float reach = t >= 1 ? 0 : strength * (fadeOut ? 1 - t : 1);
                last = tr.position = rest + new Vector3(UnityEngine.Random.Range(-reach, reach), UnityEngine.Random.Range(-reach, reach), 0);
            }).SetEase(Ease.Linear).SetTarget(cam);
        }
    }

    /// <summary>The editor-made tween component, its one tween kept: DORestart rewinds it and plays it
    /// again, scaling its object to endValue and back.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public Vector3 endValue = Vector3.one * 1.1f;
        public float duration = 0.5f;
        Tween tween;
        Vector3 start;

        public void DORestart()
        {
            if (tween == null) start = transform.localScale;
            else tween.Kill();
            transform.localScale = start;
            tween = transform.DOScale(endValue, duration).SetLoops(2, LoopType.Yoyo);
        }
    }
}
